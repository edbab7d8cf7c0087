/*
 * Posts a contest registration form holding the player ID, the player name and the email addresses
 * returned by OSHookBridge.getEmails, then waits for the reply in a coroutine.
 * GameConstants.EmailDataSent is set only when the request completes without error; on failure the
 * error is printed and the flag is left as it was.
 */
using UnityEngine;
using System.Collections;

public class SendEmailData : MonoBehaviour {
	public static SendEmailData _instance;
	string myEmail;
	// Use this for initialization
	void Awake(){
		// The most recently awakened instance is the one exposed through _instance.
		_instance = this;
	}
	void Start () {

		
	}
	public void SendMyData(){
		WWWForm myForm = new WWWForm ();
		print ("myForm---" + myForm);
		myForm.AddField("contestMode", "register");
		myForm.AddField("game_id", "bffhsf2_android");
		myForm.AddField("googleId", GameConstants.MyPlayerID);
		myForm.AddField("googleName", GameConstants.myName);
		myForm.AddField("emailAddress", OSHookBridge.getEmails());
		myForm.AddField("osv", "android");
		myForm.AddField("v", "1.2");
		print ("Inside SendMyData");
		WWW www = new WWW("https://s02.contest-server.example/submit", myForm);
		print ("StartCoroutine");
		StartCoroutine(StartUpdating(www)) ;
	}
	IEnumerator StartUpdating(WWW www)
	{
		print ("StartUpdating");
	    yield return www;
	 
	    if (www.error == null)
	    {
			GameConstants.EmailDataSent = true;
	        print("WWW OK! " + www.text);
	    } else
	    {
			print("WWW Error! " + www.error);
		}
	}
	void Update () {

	}

}
