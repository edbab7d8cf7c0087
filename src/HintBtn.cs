/*
 * Shows the hint button in one of three looks, driven by the saved hint count. The child TextMesh
 * displays the count, and ChangeState swaps the sprite and shows the count only in the HINT look.
 * With no hints left, Awake switches to GET and sets the Button message to BuyHints. RefreshHints
 * switches back to HINT and ShowHints once the count is nonzero.
 */
using UnityEngine;

public class HintBtn : MonoBehaviour {
    TextMesh countMesh;
    enum State
    {
        HINT,
		VIEW,
		GET,
    }
    State curState;
    SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
	// Use this for initialization
	void Awake () {
        if (countMesh == null)
            countMesh = transform.GetChild(0).GetComponent<TextMesh>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        countMesh.text = SaveData.HintCount.ToString();
		if (SaveData.HintCount == 0) {
			print ("get hints here");
			ChangeState (State.GET);
			GetComponent<Button> ().message = "BuyHints";
		}
	}

	public void RefreshHints(){
		if (SaveData.HintCount != 0) {
			print ("Refresh hints here");
			countMesh.renderer.enabled = true;
			countMesh.text = SaveData.HintCount.ToString ();
			ChangeState (State.HINT);
			GetComponent<Button> ().message = "ShowHints";
		}
	}

    void HintSeen()
    {
		print ("Seen hint");
            ChangeState(State.VIEW);
    }
    void ChangeState(State newState)
    {
        curState = newState;
        // The enum value indexes sprites, so the array must hold the HINT, VIEW and GET sprites at
        // 0, 1 and 2.
        spriteRenderer.sprite = sprites[(int)curState];
        if (curState == State.HINT)
            countMesh.renderer.enabled = true;
        else
            countMesh.renderer.enabled = false;
    }
}
