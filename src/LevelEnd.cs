/*
 * Runs the results screen shown after a dress-up level: it records the score, rebuilds the chosen
 * outfit on the character, and shows a short mini verdict before the full win or lose panel. Awake
 * counts the play, frees sprites of outfits that were not chosen, and requests an ad. Start then
 * saves the best star count, unlocks the next level, dresses the character and possibly shows an
 * interstitial. ShowEndScreen, called later, unlocks achievements and picks the final texts. The
 * rest are button handlers for replaying, navigating, screenshots, the gallery picker, the VIP
 * panel and achievements, mostly reading and writing the static state in Game and GameConstants.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

public class LevelEnd : MonoBehaviour {

	public AllWindows currentWindow;

	public Transform loseBG,winBG,girl;
	/// <summary>
	/// Indexed by outfit slot: 0 to 5 are the clothing slots that SetDress fills, and 7 and 8
	/// receive the eyes and lips sprites in Start.
	/// </summary>
	public Transform[] dressSpriteObjs;

	public AudioClip winAudio,loseAudio,flashAudio;

	public GameObject social,sharing;
	/// <summary>
	/// Static, so it keeps counting across scene loads; Awake adds one each time this screen opens.
	/// </summary>
	private static int endCounter = 0;
	public GameObject galleryImage;
	public RawImage screenshotImage;

	/// <summary>
	/// Set when a gallery picture is on screen, so that Escape closes the picture first instead of
	/// leaving the screen.
	/// </summary>
	bool showingImage;

	/// <summary>
	/// Turned off just before a screenshot is captured and turned back on in the capture callback,
	/// so these objects never appear in the saved picture.
	/// </summary>
	public GameObject[] thingsToHide;
	public GameObject[] body;
	public Vector2[] eyePoses,lipsPoses;
	public GameObject levelWinMiniScreen,levelLoseMiniScreen;
	public GameObject yoyo;
	private GameObject starCount;
	private static int levelCounter;
	public GameObject vipPanel;
	public GameObject pictureSuccess;
	private GameObject innerTop;
	public Text miniLoseTxt1;
	public Text miniLoseTxt;
	public Text miniWinTxt1;
	public Text miniWinTxt;
	public Text WinTxt;
	public Text WinTxt1;
	public Text LoseTxt1;
	public Text LoseTxt;
	public int gCharId;
	public GameObject emptyClip;
	public GameObject flashEffect;
	public GameObject feedbackButtons;
	public GameObject handPiece;
	/// <summary>
	/// True from the moment Start shows an interstitial until the static dismiss handler clears it;
	/// while it is true, Escape does not leave the screen.
	/// </summary>
	private bool showInterstitial;
	private bool showingInterstitial;


	/// <summary>
	/// Set in Awake so that the static interstitial-dismissed handler can reach the live screen.
	/// </summary>
	public static LevelEnd _instance = null;

	void Awake() {
		_instance = this;
		// Checked before gamesPlayed is incremented below, so the ad is requested only on the
		// first end screen after the counter was last reset to 0 in Start.
		if(GameConstants.gamesPlayed == 0 && !GameConstants.isAdFree){
			Debug.Log("Requesting intersitial");
			MoPubAndroid.requestInterstitialAd(GameConstants.VSERV_INTERSTITIAL);
		}

		// Level indices listed here hide the hand piece; every other level shows it.
		if(Game.levelNum == 50 || Game.levelNum == 51 || Game.levelNum == 52 || Game.levelNum == 53 || Game.levelNum == 54 || Game.levelNum == 55 || Game.levelNum == 56 || Game.levelNum == 59 ||
		   Game.levelNum == 60 || Game.levelNum == 61 || Game.levelNum == 62 || Game.levelNum == 63 || Game.levelNum == 64 || Game.levelNum == 65 || Game.levelNum == 66 || Game.levelNum == 68 ||
		   Game.levelNum == 69)
		{
			handPiece.SetActive(false);
		}
		else {
			handPiece.SetActive(true);
		}


		endCounter++;

		GameConstants.gamesPlayed++;

		if(!PlayerPrefs.HasKey("GamePlay")){
			PlayerPrefs.SetInt("GamePlay",0);
		}
		PlayerPrefs.SetInt("GamePlay",PlayerPrefs.GetInt("GamePlay")+1);
		innerTop = GameObject.Find("inner top");
	
		// The achievement needs all thirty flags set, so one unfinished level blocks it.
		if(GameConstants.level1 && GameConstants.level2 && GameConstants.level3 && GameConstants.level4 && GameConstants.level5 &&
		   GameConstants.level6 && GameConstants.level7 && GameConstants.level8 && GameConstants.level9 && GameConstants.level10 &&
		   GameConstants.level11 && GameConstants.level12 && GameConstants.level13 && GameConstants.level14 && GameConstants.level15 &&
		   GameConstants.level16 && GameConstants.level17 && GameConstants.level18 && GameConstants.level19 && GameConstants.level20 &&
		   GameConstants.level21 && GameConstants.level22 && GameConstants.level23 && GameConstants.level24 && GameConstants.level25 &&
		   GameConstants.level26 && GameConstants.level27 && GameConstants.level28 && GameConstants.level29 && GameConstants.level30)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Style_Student);
		}

		// The guide character id chooses between two wordings in every text below; ids 12 to 15
		// get the alternate set.
		gCharId = LevelData.levels[Game.levelNum].guideChar;

		if(GameConstants.emailIDSent){
			HideFeedbackButtons();
		}
		//Remove unused assets from memory
		for(int j=0; j<Game.spriteImgs.Count; j++)
		{
			Dictionary<string, Sprite> categorySprites = Game.spriteImgs[j];
			foreach(KeyValuePair<string, Sprite> entry in categorySprites)
			{
				if(entry.Key != Game.selDresses [j])
				{
					Resources.UnloadAsset(entry.Value);
				}
			}
		}

		// The hand, head and sunglasses accessory tables all belong to slot 1, so they are
		// compared with selDresses[1]; the two hair tables below follow slot 0.
		foreach(KeyValuePair<string, Sprite> entry in Game.accHand)
		{
			if(entry.Value!=null && entry.Key != Game.selDresses [1])
			{
				Resources.UnloadAsset(entry.Value);
			}
		}

		foreach(KeyValuePair<string, Sprite> entry in Game.accHead)
		{
			if(entry.Value!=null && entry.Key != Game.selDresses [1])
			{
				Resources.UnloadAsset(entry.Value);
			}
		}

		foreach(KeyValuePair<string, Sprite> entry in Game.accSunglasses)
		{
			if(entry.Value!=null && entry.Key != Game.selDresses [1])
			{
				Resources.UnloadAsset(entry.Value);
			}
		}

		foreach(KeyValuePair<string, Sprite> entry in Game.hair)
		{
			if(entry.Value!=null && entry.Key != Game.selDresses [0])
			{
				Resources.UnloadAsset(entry.Value);
			}
		}

		foreach(KeyValuePair<string, Sprite> entry in Game.hairBack)
		{
			if(entry.Value!=null && entry.Key != Game.selDresses [0])
			{
				Resources.UnloadAsset(entry.Value);
			}
		}
		MoPubAndroid.showBanner(true);

	}

	void Start ()
	{
		// Background files are numbered from 1, so level index 0 loads bg1 and index 35 loads
		// bg36.
		Texture2D bgTex = (Texture2D) Resources.Load("Backgrounds/bg"+(Game.levelNum+1),typeof(Texture2D));

		Sprite bgSprite =  Sprite.Create(bgTex, new Rect(0, 0, bgTex.width, bgTex.height), new Vector2(0.5f,0.5f));

		GameObject.Find ("BG").GetComponent<SpriteRenderer> ().sprite = bgSprite;

		AudioManager.StopBGM();
		FlurryHelper.LogEvent ("End Screen");
		if (Game.stars > 0) {
			levelWinMiniScreen.SetActive(true);
			FlurryHelper.LogEvent("Win Plays");
			// Child 0 is always enabled on a win, child 3 is added from two stars and child 4 at
			// three, so the count of visible stars equals Game.stars.
			Transform stars = winBG.GetChild(0).FindChild("Stars");
			stars.GetChild(0).gameObject.SetActive(true);
			if(Game.stars > 1)
				stars.GetChild(3).gameObject.SetActive(true);
			if(Game.stars > 2)
				stars.GetChild(4).gameObject.SetActive(true);
			if(Game.stars == 1)
			{
				miniWinTxt1.text = "Not bad";
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					miniWinTxt.text = " I’ve seen you look better.";
				}
				else
				{
					miniWinTxt.text = " You can do better.";
				}
			   
			}
			else if(Game.stars == 2)
			{
				miniWinTxt1.text = "So Pretty";
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					miniWinTxt.text = "You look lovely!";
				}
				else
				{
					miniWinTxt.text = "We like your fashion sense!";
				}
			}
			else if(Game.stars == 3)
			{
				miniWinTxt1.text = "Gorgeous!";
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					miniWinTxt.text = "The most beautiful girl!";
				}
				else
				{
					miniWinTxt.text = "Most stylish BFF ever!";
				}
			}

			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("Stars",Game.stars.ToString());
			// Level indices split into three chapters of 30, 20 and 20 levels, and the logged
			// number restarts at 1 in each, for example index 35 is logged as Summer Holidays
			// level 6.
			if(Game.levelNum >= 0 && Game.levelNum <= 29)
			{
				FlurryHelper.LogEvent("End of School Year - Win Level "+(Game.levelNum+1),param);
			}
			else if(Game.levelNum >= 30 && Game.levelNum <= 49)
			{
				FlurryHelper.LogEvent("Summer Holidays - Win Level "+(Game.levelNum-29),param);
			}
			else if(Game.levelNum >= 50 && Game.levelNum <= 69)
			{
				FlurryHelper.LogEvent("Winter Camp - Win Level "+(Game.levelNum-49),param);
			}
		} else {
			print("gCharId-------------"+gCharId);

			miniLoseTxt1.text = "UMM...";

			if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
			{
				miniLoseTxt.text = "Try another outfit honey!";
			}
			else
			{
				miniLoseTxt.text = "Try another look?";
			}

			FlurryHelper.LogEvent("Lose Plays");
			levelLoseMiniScreen.SetActive(true);
			if(Game.levelNum >= 0 && Game.levelNum <= 29)
			{
				FlurryHelper.LogEvent("End of School Year - Lose Level "+(Game.levelNum+1));
			}
			else if(Game.levelNum >= 30 && Game.levelNum <= 49)
			{
				FlurryHelper.LogEvent("Summer Holidays - Lose Level "+(Game.levelNum-29));
			}
			else if(Game.levelNum >= 50 && Game.levelNum <= 69)
			{
				FlurryHelper.LogEvent("Winter Camp - Lose Level "+(Game.levelNum-49));
			}

			AudioManager.PlayAudio(loseAudio);
		}
		// The best score must be stored before the star total is recalculated on the next lines,
		// or the total would miss this result.
		EvaluateScore ();
		Transform starCounttext = GameObject.Find("StarCount").transform;
		starCounttext.GetComponent<StarCount>().CalculateTotal();
		SetDress ();

		// Eyes and lips come from resource paths kept in PlayerPrefs; each path is cleared after
		// use, so it applies to one end screen only.
		if(PlayerPrefs.GetString("Eyes",string.Empty)!=string.Empty)
		{
			Sprite Eyes = (Sprite)Resources.Load(PlayerPrefs.GetString("Eyes"));
			dressSpriteObjs[7].GetComponent<SpriteRenderer >().sprite = Eyes;
			PlayerPrefs.SetString("Eyes",string.Empty);
		}
		if(PlayerPrefs.GetString("Lips",string.Empty)!=string.Empty)
		{
			Sprite Lips = (Sprite)Resources.Load(PlayerPrefs.GetString("Lips"));
			dressSpriteObjs[8].GetComponent<SpriteRenderer >().sprite = Lips;
			PlayerPrefs.SetString("Lips",string.Empty);
		}
		// Hidden until ShowEndScreen turns it back on with the full results.
		starCount = GameObject.Find("StarCount");
		starCount.SetActive(false);

		// Once gamesPlayed reaches the frequency it is reset to 0, so the next request happens in
		// Awake on the following play; the dismiss handler is subscribed before the ad is shown so
		// the flag can be cleared later.
		if(GameConstants.gamesPlayed >= GameConstants.INTERSTITIAL_FREQUENCY && !GameConstants.isAdFree){
			Debug.Log("Showing Interstitial");
			GameConstants.gamesPlayed = 0;
			showInterstitial = true;
			MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
			MoPubAndroid.showInterstitialAd(GameConstants.VSERV_INTERSTITIAL);
		}
		else {
			MoPubAndroid.showBanner(true);
		}
		Debug.Log("Showing isAdFree-"+GameConstants.isAdFree);
	}




	/// <summary>
	/// Static because it is attached to a static event; it reaches the screen through _instance and
	/// unsubscribes itself, so it runs only once per shown ad.
	/// </summary>
	private static void onInterstitialDismissedEvent()
	{
		MoPubAndroid.showBanner(true);
		_instance.showInterstitial = false;
		MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
	}



	/// <summary>
	/// Keeps the best result for each chapter in its own field: with index 12, 2 stars now and 1
	/// stored, Stars becomes 2 and level 13 is unlocked; a lower score leaves the stored value
	/// unchanged.
	/// </summary>
	private void EvaluateScore() {
		if(Game.levelNum >= 0 && Game.levelNum <= 29)
		{
			if(LevelData.levels[Game.levelNum].Stars < Game.stars) {
				LevelData.levels[Game.levelNum].Stars = Game.stars;
			}
		}
		else if(Game.levelNum >= 30 && Game.levelNum <= 49)
		{
			if(LevelData.levels[Game.levelNum].SummerStars < Game.stars) {
				LevelData.levels[Game.levelNum].SummerStars = Game.stars;
			}
		}
		else if(Game.levelNum >= 50 && Game.levelNum <= 69)
		{
			if(LevelData.levels[Game.levelNum].WinterStars < Game.stars) {
				LevelData.levels[Game.levelNum].WinterStars = Game.stars;
			}
		}

		print(LevelData.levels[Game.levelNum].Stars +"Start calucaltion level end "+ Game.levelNum);
		// Any win unlocks the following level unless this is the last entry in the list.
		if(Game.levelNum + 1 != LevelData.levels.Count && Game.stars>0)
		{
			LevelData.levels[Game.levelNum + 1].Unlocked = true;
		}
	}

	private void SetDress() {

		// Slot 1 holds accessories, which are split into hand, head and sunglasses parts and
		// placed after this loop; empty slots keep the default sprites.
		for(int i=0;i<6;i++)
		{
			if(i==1 || Game.selDresses[i]==string.Empty)
				continue;

			ItemData iData = ItemData.items[i][Game.selDresses[i]];

			dressSpriteObjs[i].GetComponent<SpriteRenderer>().sprite = Game.spriteImgs[i][Game.selDresses[i]];
			dressSpriteObjs[i].localPosition = iData.position;
			// A slot 0 item hides the inner top and also supplies the hair: its first sub item
			// places the front hair, and a second sub item, when present, places the back hair.
			if(i==0)
				innerTop.SetActive(false);
			if(i==0)
			{
				Transform tempHair = girl.FindChild("Hair");
				tempHair.GetComponent<SpriteRenderer>().sprite = Game.hair[Game.selDresses[i]];
				tempHair.localPosition = iData.subItems[0].position;
				if(iData.subItems.Count > 1)
				{
					tempHair = girl.FindChild("HairBack");
					tempHair.GetComponent<SpriteRenderer>().sprite = Game.hairBack[Game.selDresses[i]];
					tempHair.localPosition = iData.subItems[1].position;
				}
			}
		}

		if(Game.selDresses[1]!=string.Empty)
		{
			// The accessory item needs at least three sub items, whose positions go to the hand,
			// head and sunglasses parts in that order.
			ItemData iData = ItemData.items[1][Game.selDresses[1]];
			Transform tempAccHand = girl.Find ("Accessories/Hand");
			Transform tempAccHead = girl.Find ("Accessories/Head");
			Transform tempAccSunglass = girl.Find ("Accessories/Sunglasses");
			tempAccHand.GetComponent<SpriteRenderer>().sprite = Game.accHand[Game.selDresses[1]];
			tempAccHand.localPosition = iData.subItems[0].position;

			tempAccHead.GetComponent<SpriteRenderer>().sprite = Game.accHead[Game.selDresses[1]];
			tempAccHead.localPosition = iData.subItems[1].position;

			tempAccSunglass.GetComponent<SpriteRenderer>().sprite = Game.accSunglasses[Game.selDresses[1]];
			tempAccSunglass.localPosition = iData.subItems[2].position;
		}
	}
		
	void OnGUI() {
	}

	void Update () {

		// Escape closes the topmost overlay first, in this order: gallery picture, VIP panel,
		// picture success popup, and only with none open does it return to level selection.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(showingImage)
			{
				MoPubAndroid.showBanner(true);
				galleryImage.SetActive(false);
				showingImage = false;
			}
			else if(vipPanel.activeSelf)
			{
				emptyClip.SetActive(false);
				vipPanel.SetActive(false);
			}
			else if(pictureSuccess.activeSelf)
			{
				pictureSuccess.SetActive(false);
			}
			else if(!showingInterstitial && !showInterstitial)
				GotoLevelSelection();
		}

	}

	public void RateUs(){

		if(Application.internetReachability != NetworkReachability.NotReachable) {
			Dictionary<string, string> eventData = new Dictionary<string, string>();
			eventData.Add("Tapped in","End Screen");
			FlurryHelper.LogEvent("Rate Us",eventData);
			Application.OpenURL("market://details?id=com.example.fashiongame");
		}
		else{
			EtceteraAndroid.showAlert ("Not Connected","Unable to connect to internet!","OK");
		}
	}

	public void MoreGames(){
		Share.MoreGames();
	}

	void OpenSocial(){
		FlurryHelper.LogEvent("Share");
		social.SetActive(true);
		sharing.SetActive(false);
	}

	void CloseSocial(){
		social.SetActive(false);
		sharing.SetActive(true);
	}

	void ShareFB(){
		Share.FBShare();
	}

	void ShareTwitter(){
		Share.TwitterShare();
	}

	void ShareEmail(){
		Share.EmailShare();
	}
	
	/// <summary>
	/// Every replay adds to the counter, so the second replay in a row unlocks the repeat
	/// achievement; NextLevel and GotoLevelSelection reset it to 0.
	/// </summary>
	public void Restart() {
		print("restart called in levelend");
        Game.numTakenHint = false;
		GameConstants.replayCounter++;
		if(GameConstants.replayCounter >= 2)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.On_Repeat_Mode);
		}
		MoPubAndroid.showBanner(false);
		Game.isReplay = true;
		Game.fromLevelEnd = true;
		Loader.LoadLevel(Game.levelNum);
	}

	/// <summary>
	/// Same as Restart except that it sets dressUpAgain instead of fromLevelEnd before reloading
	/// the level.
	/// </summary>
	public void DressUpAgain() {
		print("restart called in levelend");
        Game.numTakenHint = false;
		GameConstants.replayCounter++;
		if(GameConstants.replayCounter >= 2)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.On_Repeat_Mode);
		}
		MoPubAndroid.showBanner(false);
		Game.isReplay = true;
		Game.dressUpAgain = true;
		Loader.LoadLevel(Game.levelNum);
	}

	public void NextLevel() {
        Game.numTakenHint = false;
		GameConstants.replayCounter = 0;
		// Indices 29, 49 and 69 close their chapters, so the player is sent back to that chapter's
		// level selection instead of loading the next index.
		if(Game.levelNum == 29)
		{

			GotoLevelSelection();
			return;
		}
		if(Game.levelNum == 49)
		{
			GotoLevelSelection();
			return;
		}
		if(Game.levelNum == 69)
		{
			GotoLevelSelection();
			return;
		}
		MoPubAndroid.showBanner(false);
		Loader.LoadLevel(Game.levelNum+1);
	}

	public void GotoLevelSelection() {
        Game.numTakenHint = false;
		GameConstants.replayCounter = 0;
		MoPubAndroid.showBanner(false);
		print("game level at end--"+Game.levelNum);
		// The scene matches the chapter of the current level.
		if(Game.levelNum >= 0 && Game.levelNum <= 29)
		{
			Application.LoadLevel ("LevelSelection");
		}
		else if(Game.levelNum >= 30 && Game.levelNum <= 49)
		{
			Application.LoadLevel ("LevelSelectionSummer");
		}
		else if(Game.levelNum >= 50 && Game.levelNum <= 69)
		{
			Application.LoadLevel ("LevelSelectionWinter");
		}
	}

	void OnEnable()
	{
		// Both picker events go to imageLoaded; OnDisable removes the same handlers so they do not
		// outlive this screen.
		EtceteraAndroidManager.albumChooserSucceededEvent += imageLoaded;
		EtceteraAndroidManager.photoChooserSucceededEvent += imageLoaded;
	}


	void OnDisable()
	{
		// Remove all event handlers
		EtceteraAndroidManager.albumChooserSucceededEvent -= imageLoaded;
		EtceteraAndroidManager.photoChooserSucceededEvent -= imageLoaded;
	}
	/// <summary>
	/// Waits for the end of the frame so the frame has finished rendering before the pixels are
	/// read, then writes them as a PNG with a fixed file name in persistent storage, replacing the
	/// previous capture, and passes the path to the callback.
	/// </summary>
	IEnumerator saveScreenshotToSDCard( Action<string> completionHandler )
	{
		yield return new WaitForEndOfFrame(); 
		var tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0, false );
		var bytes = tex.EncodeToPNG();
		UnityEngine.Object.Destroy( tex );

		var path = Path.Combine( UnityEngine.Application.persistentDataPath,"myImage.png" );

		File.WriteAllBytes( path, bytes );
		completionHandler( path );
	}

	/// <summary>
	/// Hides the overlay objects and the banner before the capture starts, then in the callback
	/// copies the file to the gallery, plays the flash and restores what was hidden; one second
	/// later LaunchProjectile removes the flash and shows the success popup.
	/// </summary>
	public void SaveScreenshot() {

		FlurryHelper.LogEvent("Take a Pic");

		for(int i=0;i<thingsToHide.Length;i++)
			thingsToHide[i].SetActive(false);

		MoPubAndroid.showBanner(false);


		StartCoroutine(saveScreenshotToSDCard( ( path ) =>
		                                      {
			bool didSaveToGallery = EtceteraAndroid.saveImageToGallery(path, "My image from Unity" );
			
			Debug.Log( "did save to gallery: " + didSaveToGallery );
			Invoke("LaunchProjectile",1f);
			flashEffect.SetActive(true);
			AudioManager.PlayAudio(flashAudio);

				for(int i=0;i<thingsToHide.Length;i++)
					thingsToHide[i].SetActive(true);

				MoPubAndroid.showBanner(true);
  
  		} )
		                                      );

		

	
	}



	/// <summary>
	/// Called by name through Invoke from the screenshot callback.
	/// </summary>
	public void LaunchProjectile()
	{
		print("Invoke done after 3 seconds");
		AudioManager.StopBGM();
		flashEffect.SetActive(false);
		pictureSuccess.SetActive(true);

	}
	// get all images from gallery to show it from app
	public void GoToGallery() {
		MoPubAndroid.showBanner(false);
		EtceteraAndroid.promptForPictureFromAlbum( "fp.jpg" );
	}

	public void hideSuccessPop()
	{
		pictureSuccess.SetActive(false);
		
			}
	/// <summary>
	/// Runs when the user picks a picture: the file is scaled, loaded into the raw image, and
	/// showingImage is set so that Escape can close it.
	/// </summary>
	public void imageLoaded( string imagePath )
	{
		
		EtceteraAndroid.scaleImageAtPath( imagePath, 2 );
		galleryImage.SetActive (true);
		
		screenshotImage.texture = EtceteraAndroid.textureFromFileAtPath( imagePath );
		
		showingImage = true;
	}

	/// <summary>
	/// The VIP panel and the empty clip are always shown and hidden together.
	/// </summary>
	public void ShowVipPanelLevelEnd(bool show){
		if (show)
		{

			Dictionary<string, string> eventData = new Dictionary<string, string>();
			eventData.Add("Tapped in","Level End Screen");
			FlurryHelper.LogEvent("Open VIP List",eventData);
			vipPanel.SetActive (true);
			emptyClip.SetActive(true);

		}
		else
		{
			vipPanel.SetActive (false);
			print("Empty clip set to false");
			emptyClip.SetActive(false);
		}
	}


	public enum AllWindows {
		LEVEL_END = 0, VIPPANEL
	}

	public void ShowEndScreen() {

		if(Inters_YoyoImageCache.bUrlLoad){
			yoyo.SetActive(true);
		}
		Dictionary<string, string> eventData = new Dictionary<string, string>();
		if(Game.levelNum >= 0 && Game.levelNum <= 29)
		{
			eventData.Add("Level",(Game.levelNum+1).ToString());
			FlurryHelper.LogEvent("Show Results",eventData);
			FlurryHelper.LogEvent("End of School Year -Show Results",eventData);

		}
		else if(Game.levelNum >= 30 && Game.levelNum <= 49)
		{
			eventData.Add("Level",(Game.levelNum-29).ToString());
			FlurryHelper.LogEvent("Show Results",eventData);
			FlurryHelper.LogEvent("Summer Holidays - Show Results",eventData);


		}
		else if(Game.levelNum >= 50 && Game.levelNum <= 69)
		{
			eventData.Add("Level",(Game.levelNum-49).ToString());
			FlurryHelper.LogEvent("Show Results",eventData);
			FlurryHelper.LogEvent("Winter Camp - Show Results",eventData);
		}
		// Wins without a hint raise the counter, and any win from three on unlocks the
		// achievement.
		if(Game.stars >= 1 && !Game.numTakenHint)
		{
			GameConstants.numberOfGamesWOUsingHint++;
		}

		if(Game.stars >= 1)
		{
			if(GameConstants.numberOfGamesWOUsingHint >= 3)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Confident_Fashionista);
			}
			if(Game.levelNum == 0)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Poolside_Hottie);
			}
			if(Game.levelNum == 9)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Classy_Lady);
				GameServicesHelper.UnlockAchievement(GameConstants.Vintage_Beauty);
			}
			if(Game.levelNum == 12)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Sporty_Gal);
			}
			if(Game.levelNum == 17)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Alluring_Maiden);
			}
			if(Game.levelNum == 19)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Dancing_Queen);
			}
			if(Game.levelNum == 22)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.High_Flyer);
			}
			if(Game.levelNum == 28)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Surfing_Champ);
			}
			if(Game.levelNum == 29)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Hello_Holidays);
			}
			if(Game.levelNum == 49)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Summer_Frenzy);
			}
			if(Game.levelNum == 69)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Cool_Camper);
			}
		}
		print("TOTAL STARS HERE---"+StarCount.totalCount);
		if(StarCount.totalCount == 60)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Summer_Star);
			
		}

		int perfectLevels = 0;
		// Only the first chapter's Stars field is checked, so perfect summer or winter scores do
		// not count here.
		foreach(LevelData item in LevelData.levels){
			if(item.Stars == 3)
				perfectLevels++;
		}
		if(perfectLevels>=3)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Miss_Perfectionist);
		}

		if(StarCount.totalCount == 90)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Summer_Diva);
			
		}
		if(StarCount.SummerStarsCount == 60)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Holiday_Diva);
		}


		if(StarCount.WinterStarsCount == 60)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Star_Studded);
		}
		if(StarCount.totalCount == 30)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Summer_Stunner);
		}


		if(Game.stars >= 3)
		{
			GameServicesHelper.UnlockAchievement(GameConstants.Trendy_Girl);
		}

		starCount.SetActive(true);



		levelWinMiniScreen.SetActive(false);
		levelLoseMiniScreen.SetActive(false);
		if(Game.stars > 0)
		{
			winBG.gameObject.SetActive(true);
			
			AudioManager.PlayAudio(winAudio);
			GameConstants.appRater++;
			Debug.Log("App rater---Counter -- "+GameConstants.appRater);
			// Every third win opens the review prompt and resets the counter.
			if(GameConstants.appRater >= 3)
			{
				Debug.Log("App rater---");
				GameConstants.appRater = 0;
				EtceteraAndroid.askForReview(0,0,24,"Rate Us","Do you want to rate now?",false);
			}

			if(Game.stars == 1)
			{
				WinTxt.text = "Okay";
				
				
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					WinTxt1.text = "Doesn’t match your style!";
				}
				else
				{
					WinTxt1.text = "Is that your best look?";
				}
				
				
				
			}
			else if(Game.stars == 2)
			{
				
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					WinTxt.text = "Cute";
					WinTxt1.text = "You can do better baby!";
				}
				else
				{
					WinTxt.text = "Cool";
					WinTxt1.text = "You can do better girl!";
				}
				
			}
			else if(Game.stars == 3)
			{
				WinTxt.text = "Wow";
				if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
				{
					WinTxt1.text = " I’m lucky to have you!";
				}
				else
				{
					WinTxt1.text = "Your BFFs are impressed!";
				}
				
			}

			if(Game.levelNum == 5 && Game.stars >= 3)
			{
				GameServicesHelper.UnlockAchievement(GameConstants.Shopping_Mania);
			}

		}
		else
		{
			LoseTxt1.text = "Not\nImpressive";
			
			if(gCharId ==12 || gCharId == 13 || gCharId ==14 || gCharId ==15)
			{
				LoseTxt.text = "You should try the hints!";
			}
			else
			{
				LoseTxt.text = "Try using hints!";
			}
			loseBG.gameObject.SetActive(true);
		}
	}

	public void ShowAchievements()
	{
		Dictionary<string, string> eventData = new Dictionary<string, string>();
		eventData.Add("Tapped in","Level End Screen");
		FlurryHelper.LogEvent("Achievements", eventData);
		// If the player is not signed in, sign-in is attempted first, and the achievements open
		// only when it succeeds.
		if(GameServicesHelper.isAuthenticated())
			GameServicesHelper.ShowAchievements();
		else
			Social.localUser.Authenticate((bool success) => {
				if(success)
					HandleauthenticationSucceededEvent();
			});
	}

	/// <summary>
	/// On sign-in it shows the achievements, records emailIDSent so that later end screens hide the
	/// feedback buttons from Awake, and hides them now.
	/// </summary>
	void HandleauthenticationSucceededEvent (string obj = null)
	{
		GameServicesHelper.ShowAchievements();
		GameConstants.emailIDSent = true;
		HideFeedbackButtons();
	}

	public void HideFeedbackButtons()
	{
		print ("Hiding vip button in level end");
		// Both branches deactivate the buttons.
		if(GameServicesHelper.isAuthenticated())
		{
			feedbackButtons.SetActive(false);
		}
		else
		{
			feedbackButtons.SetActive(false);
		}
	}
}
