/*
 * Runs the same page-by-page tutorial flow with Summer Holidays events. Escape returns to
 * LevelSelectionSummer, and Done logs the finish event unless Skip was used, then calls
 * Loader.LoadLevel(30).
 */
using UnityEngine;

public class TutorialSummer : MonoBehaviour {
	public AudioClip bgm;
	public GameObject[] pages;

	private bool isSkipping;
	private int curStep;
	void Start () {
		AudioManager.PlayBGM (bgm);
		pages[0].SetActive(true);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("LevelSelectionSummer"); 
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
		FlurryHelper.LogEvent ("Summer Holidays - Skip Tutorial");
		isSkipping = true;
		Done();
	}

	public void Done()
	{
		if (!isSkipping) {
			FlurryHelper.LogEvent ("Summer Holidays - Finish Tutorial");
		}
		Loader.LoadLevel(30);
	}
}
