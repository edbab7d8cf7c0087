using UnityEngine;

public class Button : MonoBehaviour
{
  public GameObject target;
  public string message;
  public string parameter;
  public Sprite downState;
  public Sprite upState;

  private SpriteRenderer spriteRenderer;

  void Start()
  {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  /// <summary>
  /// Unity calls this only when the object has a collider.
  /// </summary>
  void OnMouseDown()
  {
    if (downState) {
      spriteRenderer.sprite = downState;
    }
    // Defining the target is option, if it has been defined, then send the message
    if (target) {
      // A target without a method named by message is skipped rather than logging an error.
      target.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
    }
  }

  void OnMouseUp()
  {
    if (upState) {
      spriteRenderer.sprite = upState;
    }
  }

}
