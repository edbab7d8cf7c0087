/*
 * Drives the email sign-up panel. Update enables Submit only while the email field has text.
 * feedback() checks the address, posts it in a form through a coroutine, records that an email was
 * sent, hides the feedback buttons of the current scene's controller and closes the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FeedbackScript : MonoBehaviour {


    public static FeedbackScript feedbackScript;
    public InputField feedbackText;
    public InputField emailText;
    public UnityEngine.UI.Button submitButton;

    private string uploadurl = "http://feedback.example/feedback/submit";

    void Awake()
    {
        // Static reference set in Awake, so it is available before any Start runs.
        feedbackScript = this;
    }

	// Use this for initialization
	void Start () {
	    submitButton.interactable=false;
	}

    public void feedback()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
			FlurryHelper.LogEvent("VIP List - Submit");
            // Only checks that the text contains "@" and "."; the position of either is not
            // checked.
            if (emailText.text.Contains("@") && emailText.text.Contains("."))
            {

                sendfeedback(emailText.text, "_", "bffhsf2_android");
				
				// The flags are saved right after the request starts, before the server has
				// answered.
				PlayerPrefs.SetInt("emailSent",1);
				PlayerPrefs.Save();

				GameConstants.emailIDSent = true;
				print("Application.loadedLevel-----------"+Application.loadedLevel);
				// Scene 2 uses ChapterSelection and scene 6 uses LevelEnd. In any other scene no
				// buttons are hidden.
				if(Application.loadedLevel==2)
					ChapterSelection._instance.HideFeedbackButtons();
				if(Application.loadedLevel==6)
					LevelEnd._instance.HideFeedbackButtons();
				

				EtceteraAndroid.showToast("Submitted email successfully.",true);
            }
            else
                EtceteraAndroid.showToast("Invalid email ID.", true);
        }
        else
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");

		// Runs on every path, so the panel closes and the field is cleared even when the address
		// is invalid or the device is offline.
		emailText.text=string.Empty;
		this.gameObject.SetActive(false);
	}

    // Update is called once per frame
    void Update()
    {
        if (emailText.text != string.Empty)
            submitButton.interactable = true;
        else
            submitButton.interactable = false;
    }

    public void sendfeedback(string emailid, string feedback,string gameid)
    {
        WWWForm form = new WWWForm();
        form.AddField("game_id", gameid);
        form.AddField("feedback", feedback);
        form.AddField("email_id", emailid);
        WWW www = new WWW(uploadurl, form);
        StartCoroutine(startupdating(www));
    }

    IEnumerator startupdating(WWW www)
    {
        // Yielding the WWW pauses the coroutine until the request finishes. A null error means
        // success.
        yield return www;
        if (www.error == null)
        {
            emailText.text=string.Empty;
            Debug.Log("WWW Ok!: " + www.data);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    public void HideFeedBackPanel()
    {
        emailText.text=string.Empty;
        this.gameObject.SetActive(false);
		FlurryHelper.LogEvent("VIP List - Later");
    }

}
