// Stand-in for the Unity engine's UI (UnityEngine.UI): the components keep what the scripts set;
// nothing is drawn. A tap on a UI button is a call of the method its onClick names.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class RawImage : MonoBehaviour
	{
		public Texture2D texture;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}
}
