/*
 * Steps through tutorial pages one GameObject at a time, starting with page 0 in Start; NextStep
 * hides the current page and shows the next. Escape goes back to the LevelSelection scene. Skip
 * sets isSkipping so that Done, which ends with Loader.LoadLevel(0), logs the finish event only
 * for players who did not skip.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public AudioClip bgm;
    public GameObject[] pages;

	private bool isSkipping;
    private int curStep;
	void Start () {
		AudioManager.PlayBGM (bgm);
		print ("GAME LEVE IN TUTORIAL--" + Game.levelNum);
        pages[0].SetActive(true);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("LevelSelection"); 
		}
	}

    public void NextStep()
    {
        pages[curStep].SetActive(false);
        curStep++;
		Debug.Log ("Cur step---" + curStep);

		pages [curStep].SetActive (true);
		if (curStep == 1) {
		}
    }

    public void Skip()
    {
		FlurryHelper.LogEvent ("End of School Year - Skip Tutorial");
		isSkipping = true;
        Done();
    }

    public void Done()
    {
		if (!isSkipping) {
			FlurryHelper.LogEvent ("End of School Year - Finish Tutorial");
		}
        Loader.LoadLevel(0);
    }
}
