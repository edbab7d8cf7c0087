/*
 * Runs the chapter-select screen, which has a swipeable carousel of chapter pages, an options
 * panel, a VIP sign-up panel and three story intros. currentWindow records which of these is on
 * top. Update reads it to decide whether swipes move the carousel and what the Escape key closes.
 * Each chapter shows its story intro only the first time it is chosen, using a flag kept in
 * PlayerPrefs. Later taps load the chapter's level-selection scene directly. Sign-in success and
 * FeedbackScript (through _instance) both hide the feedback buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChapterSelection : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so other objects can only use it after this screen's Start has run.
	/// FeedbackScript calls HideFeedbackButtons through it when scene 2 is loaded.
	/// </summary>
	public static ChapterSelection _instance;
	public Transform[] screens;

	/// <summary>
	/// currentWindow takes its values from this enum. Each method that opens or closes an overlay
	/// must update it, or the Escape handling in Update will close the wrong thing.
	/// </summary>
	public enum AllWindows{
		CHAPTER,
		OPTIONS,
		STORE,
		UNLOCKPANEL,
		VIPPANEL,
		SCHOOL,
		SUMMER,
		WINTER}
	/// <summary>
	/// Starts as CHAPTER, the first member. In that state swipes page the carousel and Escape
	/// returns to the Intro scene.
	/// </summary>
	public AllWindows currentWindow;

	#region options variables
	public GameObject optionsPanel;
	public GameObject vipPanel;
	public RectTransform googleButton;
	public RectTransform backButton;
	public GameObject particleEffect;
	public GameObject feedbackButtons;
	#endregion

	public GameObject StorySchool, StorySummer, StoryWinter;
	public Text storyTextSchool;
	public Text storyTextSummer;
	public Text storyTextWinter;

	public RectTransform chapterPanel;

	/// <summary>
	/// Index into pagePos for the page being shown. NextPage and PrevPage keep it between 0 and
	/// pagePos.Length - 1.
	/// </summary>
	int counter;
	public Button leftButton, rightButton;
	/// <summary>
	/// Anchored x positions, one for each page. Update indexes this array every frame, so it must
	/// not be empty.
	/// </summary>
	public int[] pagePos;

	/// <summary>
	/// Pointer x recorded on press and compared with the x on release to detect a swipe.
	/// </summary>
	float startPos;
	// Use this for initialization
	void Start () {
		_instance=this;
		// The banner is shown on entry. Opening a story intro hides it, and Escape from an intro
		// shows it again.
		MoPubAndroid.showBanner(true);
		AudioManager.StopBGM();
		Debug.Log("GameConstants.emailIDSent in chapter--"+GameConstants.emailIDSent);
		// The static flag is set once an email has been submitted or sign-in has succeeded. In
		// that case the feedback buttons are hidden as soon as the screen opens.
		if(GameConstants.emailIDSent)
			HideFeedbackButtons();

		// counter starts at 0, so the first page has no page to its left.
		leftButton.gameObject.SetActive(false);

		// Story texts are set from the system language for five languages. Any other language
		// keeps the text that the scene already holds.
		if(Application.systemLanguage==SystemLanguage.English)
		{
			storyTextSchool.text="Ready for more fun with your BFFs?\nOnly a few school days left\nand so much to do!";
		}
		else if(Application.systemLanguage==SystemLanguage.German)
		{
			storyTextSchool.text="Bereit für mehr Spaß mit Ihrem BFFs?\nNur ein paar Tage Schule links\nund so viel zu tun.";
		}
		else if(Application.systemLanguage==SystemLanguage.French)
		{
			storyTextSchool.text="Prêt pour plus de fun avec votre BFFs?\nSeulement quelques jours d'école\ngauche et donc beaucoup à faire.";
		}
		else if(Application.systemLanguage==SystemLanguage.Spanish)
		{
			storyTextSchool.text="Está listo para divertirse más con su BFFs?\nSólo unos pocos días de escuela\nizquierda y mucho que hacer.";
		}
		else if(Application.systemLanguage==SystemLanguage.Italian)
		{
			storyTextSchool.text="Siete pronti a divertirvi con il vostro BFFs?\nA pochi giorni di scuola\nsinistra e tanto da fare.";
		}

		if(Application.systemLanguage==SystemLanguage.English)
		{
			storyTextSummer.text="Baby, we’re are so gonna have the best summer\nbreak ever! I’ve got tons of adventures\nand surprises planned for you!";
		}else if(Application.systemLanguage==SystemLanguage.German)
		{
			storyTextSummer.text="Baby, wir sind so gonna haben die besten Sommerpause\nüberhaupt! Ich habe tonnen von Abenteuer\nund Überraschungen für Sie!";
		}else if(Application.systemLanguage==SystemLanguage.French)
		{
			storyTextSummer.text="Bébé, nous sommes sont tellement gonna ont le meilleur été\nBreak jamais! J'ai des tonnes d'aventures\net de surprises prévues pour vous !";
		}else if(Application.systemLanguage==SystemLanguage.Spanish)
		{
			storyTextSummer.text="Bebé, nos estamos por lo vas a tener las mejores\nvacaciones de verano!TENGO toneladas de aventuras\ny sorpresas planeadas para usted!";
		}
		else if(Application.systemLanguage==SystemLanguage.Italian)
		{
			storyTextSummer.text="Baby, siamo così sfidare le migliori\nvacanze estive! HO tonnellate di avventure\ne sorprese per voi!";
		}

		if(Application.systemLanguage==SystemLanguage.English)
		{
			storyTextWinter.text="Brr…It’s the snowiest, merriest time of the year!\nI'm so excited about the festive season and the\nwinter camp we’ve planned with the boys!";
		}else if(Application.systemLanguage==SystemLanguage.German)
		{
			storyTextWinter.text="Brr…Es ist die schneereichste, fröhlichste Zeit des Jahres!\nIch freue mich so auf die Festtage und das\nWinterlager, das wir mit den Jungs geplant haben!";
		}else if(Application.systemLanguage==SystemLanguage.French)
		{
			storyTextWinter.text="Brr…C'est la période la plus enneigée et la plus joyeuse de l'année !\nJ'ai tellement hâte des fêtes et du\ncamp d'hiver que nous avons prévu avec les garçons !";
		}else if(Application.systemLanguage==SystemLanguage.Spanish)
		{
			storyTextWinter.text="Brr…¡Es la época con más nieve y más feliz del año!\nEstoy encantada con esta temporada festiva y el\ncampamento invernal que hemos planeado con los chicos!";
		}
		else if(Application.systemLanguage==SystemLanguage.Italian)
		{
			storyTextWinter.text="Brr…È il periodo più nevoso e allegro dell'anno!\nSono così emozionata per le feste e il\ncampo invernale che abbiamo organizzato con i ragazzi!";
		}
	}

	public void OpenOptions()
	{
		// Hides the particle effect while the panel is open. OpenLevelSelect turns it back on.
		particleEffect.SetActive(false);
		FlurryHelper.LogEvent("Open Options");
		optionsPanel.SetActive(true);
		currentWindow=AllWindows.OPTIONS;
	}

	/// <summary>
	/// Advances at most to the last page and updates the arrow buttons. For example, with three
	/// entries in pagePos, counter goes from 1 to 2 and the right arrow is hidden because 2 &gt;=
	/// 2. Another call leaves counter at 2.
	/// </summary>
	public void NextPage()
	{
		if(counter<pagePos.Length-1)
			counter++;

		leftButton.gameObject.SetActive(true);

		if(counter>=pagePos.Length-1)
			rightButton.gameObject.SetActive(false);
		else
			rightButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Mirror of NextPage. Stepping back from 1 to 0 hides the left arrow, and the right arrow
	/// always reappears.
	/// </summary>
	public void PrevPage()
	{
		if(counter>0)
			counter--;

		rightButton.gameObject.SetActive(true);

		if(counter<=0)
			leftButton.gameObject.SetActive(false);
		else
			leftButton.gameObject.SetActive(true);
	}

	public void promoteBtn()
	{
		FlurryHelper.LogEvent("Cross Promo - Also Play");
		// Each external link first checks reachability. When offline it shows an alert instead of
		// opening the link.
		if(Application.internetReachability != NetworkReachability.NotReachable)
			Application.OpenURL("http://bit.ly/bffhschoolf_andr");
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	public void promoteBtn1()
	{
		FlurryHelper.LogEvent("Cross Promo - Also Play");
		if(Application.internetReachability != NetworkReachability.NotReachable)
			Application.OpenURL("http://bit.ly/sfd_andr");
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	public void promoteBtn2()
	{
		FlurryHelper.LogEvent("Cross Promo - Also Play");
		if(Application.internetReachability != NetworkReachability.NotReachable)
			Application.OpenURL("http://bit.ly/fd_andr");
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	/// <summary>
	/// Closing the panel returns to OPTIONS because the VIP panel is opened from the options menu.
	/// </summary>
	public void ShowVipPanel(bool show)
	{
		if(show)
		{
			Dictionary<string, string> property = new Dictionary<string, string>();
			property.Add("Tapped in","Option Menu");
			FlurryHelper.LogEvent("Open VIP List", property);
			vipPanel.SetActive(true);
			currentWindow = AllWindows.VIPPANEL;
		}
		else
		{
			vipPanel.SetActive(false);
			FlurryHelper.LogEvent("VIP List - Later");
			currentWindow = AllWindows.OPTIONS;
		}

	}

	#region chapter selection
	public void ChapterOne()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never saved. So the first selection
		// shows the story intro, with the banner and particles hidden, and later selections go
		// straight to the level-selection scene.
		if(PlayerPrefs.GetInt("schoolStory")==1)
		{
			FlurryHelper.LogEvent("Select End of School Year");
			Application.LoadLevel("LevelSelection");
		}
		else
		{
			MoPubAndroid.showBanner(false);
			currentWindow = AllWindows.SCHOOL;
			StorySchool.SetActive(true);
			particleEffect.SetActive(false);
		}
		// The flag is saved on the first visit before the player leaves the intro. If the player
		// backs out with Escape, the next tap loads the level directly.
		PlayerPrefs.SetInt("schoolStory",1);
		PlayerPrefs.Save();
	}

	public void ChapterTwo()
	{
		if(PlayerPrefs.GetInt("summerStory")==1)
		{
			FlurryHelper.LogEvent("Select Summer Holidays");
			Application.LoadLevel("LevelSelectionSummer");
		}
		else
		{
			MoPubAndroid.showBanner(false);
			currentWindow = AllWindows.SUMMER;
			StorySummer.SetActive(true);
			particleEffect.SetActive(false);
		}
		PlayerPrefs.SetInt("summerStory",1);
		PlayerPrefs.Save();
	}

	public void ChapterThree()
	{
		if(PlayerPrefs.GetInt("winterStory")==1)
		{
			FlurryHelper.LogEvent("Select Winter Camp");
			Application.LoadLevel("LevelSelectionWinter");
		}
		else
		{
			MoPubAndroid.showBanner(false);
			currentWindow = AllWindows.WINTER;
			StoryWinter.SetActive(true);
			particleEffect.SetActive(false);
		}
		
		PlayerPrefs.SetInt("winterStory",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the same scene with the same event as the second-visit path of ChapterOne. SummerDone
	/// and WinterDone do the same for their chapters.
	/// </summary>
	public void SchoolDone()
	{
		FlurryHelper.LogEvent("Select End of School Year");
		Application.LoadLevel("LevelSelection");
	}

	public void SummerDone()
	{
		FlurryHelper.LogEvent("Select Summer Holidays");
		Application.LoadLevel("LevelSelectionSummer");
	}

	public void WinterDone()
	{
		FlurryHelper.LogEvent("Select Winter Camp");
		Application.LoadLevel("LevelSelectionWinter");
	}

	#endregion

	
	// Update is called once per frame
	
	void Update () {
		// The press position is recorded in every window, but a release only pages the carousel
		// while CHAPTER is on top. Swipes over overlays therefore do not move it.
		if(Input.GetMouseButtonDown(0))
		{
			startPos=Input.mousePosition.x;
		}

		if(Input.GetMouseButtonUp(0) && currentWindow==AllWindows.CHAPTER)
		{
			// A move of more than 50 pixels counts as a swipe. For example, a press at x=400 and a
			// release at x=320 give -80, which is below -50, so dragging left moves to the next
			// page.
			if(Input.mousePosition.x-startPos>50)
				PrevPage();
			else if(Input.mousePosition.x-startPos<-50)
				NextPage();

		}

		// Eases the panel toward the target page by the fraction 5*deltaTime of the remaining
		// distance each frame. At 60 fps that is about 0.083, so a move from x=0 to -800 reaches
		// about -66.7 after the first frame and slows as it closes in.
		chapterPanel.anchoredPosition=Vector2.Lerp(chapterPanel.anchoredPosition, new Vector2(pagePos[counter],chapterPanel.anchoredPosition.y),5*Time.deltaTime);

		// Each press steps back one level from the window on top. Options returns to chapters, the
		// VIP panel returns to options, a story intro returns to chapters with the banner and
		// particles restored, and the chapter view loads the Intro scene.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			print("currentWindow-----"+currentWindow);
			if(currentWindow==AllWindows.OPTIONS)
			{
				OpenLevelSelect();
				currentWindow=AllWindows.CHAPTER;
			}

			else if(currentWindow==AllWindows.VIPPANEL)
			{
				ShowVipPanel(false);
				currentWindow=AllWindows.OPTIONS;
			}
				
			else if(currentWindow==AllWindows.SCHOOL)
			{
				MoPubAndroid.showBanner(true);
				StorySchool.SetActive(false);
				particleEffect.SetActive(true);
				currentWindow=AllWindows.CHAPTER;
			}

			else if(currentWindow==AllWindows.SUMMER)
			{
				MoPubAndroid.showBanner(true);
				StorySummer.SetActive(false);
				particleEffect.SetActive(true);
				currentWindow=AllWindows.CHAPTER;
			}

			else if(currentWindow==AllWindows.WINTER)
			{
				MoPubAndroid.showBanner(true);
				StoryWinter.SetActive(false);
				particleEffect.SetActive(true);
				currentWindow=AllWindows.CHAPTER;
			}

			else if(currentWindow==AllWindows.CHAPTER)
			{
				Application.LoadLevel("Intro");
			}


		}
	}

	public void AdClick()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
			Application.OpenURL("market://details?id=com.ralnovan.starfashiondesigner");
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	public void RateUs()
	{
		// The Rate Us event is logged only when the device is online.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Dictionary<string, string> property = new Dictionary<string, string>();
			property.Add("Tapped in","Option Menu");
			FlurryHelper.LogEvent("Rate Us", property);
			Application.OpenURL(GameConstants.RATE_US);
		}
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	public void ShowAchievements()
	{
		Debug.Log("Show Achievements");
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
				// When the player is not signed in, the tap starts sign-in instead. A later
				// success only runs HandleauthenticationSucceededEvent and does not open the
				// achievements.
				if(GameServicesHelper.isAuthenticated())
				{
					Dictionary<string, string> property = new Dictionary<string, string>();
					property.Add("Tapped in","Option Menu");
					FlurryHelper.LogEvent("Achievements", property);
					GameServicesHelper.ShowAchievements();
				}
				else
				{
					Dictionary<string, string> property = new Dictionary<string, string>();
					property.Add("Tapped in","Option Menu");
					FlurryHelper.LogEvent("Google Sign In", property);
					GameServicesHelper.authenticate();
				}
		}else{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}


	void OnEnable()
	{
		// Subscribed only while enabled and removed in OnDisable, so the static events never reach
		// a disabled screen.
		GameServicesHelper.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
		GameServicesHelper.authenticationFailedEvent += HandleauthenticationFailedEvent;
	}

	void OnDisable()
	{
		GameServicesHelper.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
		GameServicesHelper.authenticationFailedEvent -= HandleauthenticationFailedEvent;
	}

	void HandleauthenticationFailedEvent (string obj)
	{
	}

	void HandleauthenticationSucceededEvent (string obj)
	{
		Debug.Log("HandleauthenticationSucceededEvent--------------------");
		// Applies the same layout as HideFeedbackButtons, with the buttons hidden and the back
		// button at (2, -159), and also sets the flag so Start hides them on later visits.
		feedbackButtons.SetActive(false);
		backButton.anchoredPosition=new Vector2(2f,-159.0f);
		GameConstants.emailIDSent=true;
	}
	
	public void MoreGames()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Share.MoreGames();
		}
		else
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
	}

	public void OpenLevelSelect()
	{
		Debug.Log("Open Level Select active");
		// Closes the options panel and turns the particle effect back on, since OpenOptions hid
		// it.
		optionsPanel.SetActive(false);
		particleEffect.SetActive(true);
		currentWindow = AllWindows.CHAPTER;
	}

	/// <summary>
	/// Called from Start and from FeedbackScript after an email is submitted. It hides the feedback
	/// buttons and moves the back button to (2, -159).
	/// </summary>
	public void HideFeedbackButtons()
	{
		if(GameServicesHelper.isAuthenticated())
		{
			feedbackButtons.SetActive(false);
			backButton.anchoredPosition=new Vector2(2f,-159.0f);
		}
		else
		{
			feedbackButtons.SetActive(false);
			backButton.anchoredPosition=new Vector2(2f,-159.0f);
		}
	}
}
