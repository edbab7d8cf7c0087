/*
 * Keeps a sign-in/sign-out button in step with the game-services login. Start picks the sprite
 * from the current state. A tap either signs out at once or starts authentication. The success
 * handler, subscribed only while the button is enabled, swaps the sprite, copies the player's name
 * and id into GameConstants and sends the data through emailData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AuthenticateButton : MonoBehaviour {

	Image myImage;
	public Sprite signInSprite;
	public Sprite signOutSprite;
	public SendEmailData emailData;
	// Use this for initialization
	void OnEnable()
	{
		Debug.Log("On Enabled");
		GameServicesHelper.authenticationSucceededEvent += _authenticationSucceededEvent;
	}

	void OnDisable()
	{
		// Pairs with OnEnable so the static event never calls back into a disabled or destroyed
		// button.
		GameServicesHelper.authenticationSucceededEvent -= _authenticationSucceededEvent;
	}

	void Start () {
		myImage = this.gameObject.GetComponent<Image>();

		if(GameServicesHelper.isAuthenticated())
			myImage.sprite = signOutSprite;
		else
			myImage.sprite = signInSprite;
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	void _authenticationSucceededEvent(string userId) {

		myImage.sprite = signOutSprite;
		GameConstants.myName=Social.localUser.userName;
		GameConstants.MyPlayerID=Social.localUser.id;

		emailData.SendMyData();
		Debug.Log("_authenticationSucceededEvent CALLED");
		// Setting this flag makes ChapterSelection hide its feedback buttons the next time it
		// starts.
		GameConstants.emailIDSent=true;
	
	}

	public void Authenticate()
	{
		Debug.Log("Authenticate called--"+GameServicesHelper.isAuthenticated());
		// authenticate user:
		if(GameServicesHelper.isAuthenticated())
		{
			GameServicesHelper.SignOut();
			myImage.sprite=signInSprite;
		}else
		{
			Dictionary<string, string> property = new Dictionary<string, string>();
			property.Add("Tapped in","Option Menu");
			FlurryHelper.LogEvent("Google Sign In", property);
			// The sprite is not changed here. It switches to sign-out only when the success event
			// arrives, so a failed or cancelled sign-in leaves the button as it was.
			GameServicesHelper.authenticate();
		}
	}

	/// <summary>
	/// Works like Authenticate and differs only in the tap location sent with the analytics event.
	/// </summary>
	public void AuthenticateIntro()
	{
		Debug.Log("Authenticate called--"+GameServicesHelper.isAuthenticated());
		// authenticate user:
		if(GameServicesHelper.isAuthenticated())
		{
			GameServicesHelper.SignOut();
			myImage.sprite=signInSprite;
		}else
		{
			Dictionary<string, string> property = new Dictionary<string, string>();
			property.Add("Tapped in","Start Screen");
			FlurryHelper.LogEvent("Google Sign In", property);
			GameServicesHelper.authenticate();
		}
	}

}
