/*
 * Runs the same page-by-page tutorial flow with Winter Camp events. Escape returns to
 * LevelSelectionWinter, and Done logs the finish event unless Skip was used, then calls
 * Loader.LoadLevel(50).
 */
using UnityEngine;

public class TutorialWinter : MonoBehaviour {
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
			Application.LoadLevel("LevelSelectionWinter"); 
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
		FlurryHelper.LogEvent ("Winter Camp - Skip Tutorial");
		isSkipping = true;
		Done();
	}
	
	public void Done()
	{
		if (!isSkipping) {
			FlurryHelper.LogEvent ("Winter Camp - Finish Tutorial");
		}
		Loader.LoadLevel(50);
	}
}
