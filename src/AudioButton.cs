/*
 * Shows and toggles the shared sound setting. Start finds the Image on the first child and sets
 * its sprite from AudioManager.SoundState. FlipSound inverts that static flag, updates the icon
 * and logs a Sound On or Sound Off event tagged with the screen it came from.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOff;
	Image myImage;

	// Use this for initialization
	void Start () 
	{
		// The icon is the first child's Image, not an Image on this object, so the child order in
		// the hierarchy matters.
		myImage=transform.GetChild(0).GetComponent<Image>();
		print(myImage.name);
		SetButtonState();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void FlipSound()
	{
		AudioManager.SoundState=!AudioManager.SoundState;
		SetButtonState();
		// The event name follows the new state. Scene index 2 is tagged Option Screen and index 1
		// Intro Screen; any other scene logs nothing.
		if (AudioManager.SoundState)
		{
			if(Application.loadedLevel==2)
			{
				Dictionary<string, string> property = new Dictionary<string, string>();
				property.Add("Source","Option Screen");
				FlurryHelper.LogEvent("Sound On", property);
			}
			if(Application.loadedLevel==1)
			{
				Dictionary<string, string> property = new Dictionary<string, string>();
				property.Add("Source","Intro Screen");
				FlurryHelper.LogEvent("Sound On", property);
			}
		}
		else
		{
			if(Application.loadedLevel==2)
			{
				Dictionary<string, string> property = new Dictionary<string, string>();
				property.Add("Source","Option Screen");
				FlurryHelper.LogEvent("Sound Off", property);
			}
			if(Application.loadedLevel==1)
			{
				Dictionary<string, string> property = new Dictionary<string, string>();
				property.Add("Source","Intro Screen");
				FlurryHelper.LogEvent("Sound Off", property);
			}
		}
		print(AudioManager.SoundState);
	}

	void SetButtonState()
	{
		if(AudioManager.SoundState)
			myImage.sprite=soundOn;
		else
			myImage.sprite=soundOff;
	}
}
