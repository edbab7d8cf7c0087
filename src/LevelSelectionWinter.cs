/*
 * Drives the winter level-selection scene. It lays out one button per level on horizontally
 * scrolling pages, moves this object between screens for levels, options, stores and payment, and
 * routes swipes and the back key. Each level button gets the method name StartLevel, this object
 * as target and its level index as parameter. Purchases go through StoreManager, and each success
 * callback starts AfterPurchase. The current page is kept in the static curPage, so it survives
 * reloading the scene, and movingPages blocks page changes and level starts while the book tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;
using GoogleMobileAds.Api;

public class LevelSelectionWinter : MonoBehaviour{
	/// <summary>
	/// One local position per slot; a level uses slot index modulo 5, so each page holds five
	/// levels.
	/// </summary>
	public Vector3[] buttonPositions = new Vector3[5];

	private List<Transform> pages = new List<Transform>();

	/// <summary>
	/// These values are also indices into screens, so screens must be ordered to match.
	/// </summary>
	private enum SelectionState : byte{
		LEVELS = 0,
		OPTIONS = 1,
		STORE_HINTS = 2,
		STORE_LEVELS = 3,
		PAYMENT_OPTIONS = 4,
	}
	/// <summary>
	/// pState holds the state before the latest change so PaymentOptionClose can go back to it.
	/// </summary>
	private SelectionState pState;
	private SelectionState cState;

	public Transform[] screens;
	public GameObject levelPrefab;
	
	public GameObject overlay;
	public GameObject unlockMessage;
	/// <summary>
	/// Set by Buy10Hints or Buy40Hints and reused by BuyWithStore.
	/// </summary>
	string itemToPurchase = string.Empty;

	public PageDots dots;

	public Tween book;

	private bool movingPages = false;

	private UnityEngine.UI.Button rArrow;
	private UnityEngine.UI.Button lArrow;

	public GameObject social;
	public GameObject sharing;
	
	/// <summary>
	/// Set before this scene loads to open the level store at once; cleared after use.
	/// </summary>
	public static bool openLevelStore;

	private bool tenHints;
	private bool fortyHints;

	void Start() {
		rArrow = GameObject.Find("RightArrow").GetComponent<UnityEngine.UI.Button>();
		lArrow = GameObject.Find("LeftArrow").GetComponent<UnityEngine.UI.Button>();
		CreateLevelButtons();
		// Entering LEVELS first leaves pState as LEVELS if the level store is opened next.
		ChangeState(SelectionState.LEVELS);
		if(openLevelStore) {
			ChangeState(SelectionState.STORE_LEVELS);
			openLevelStore = false;
		}
		MoPubAndroid.showBanner(true);
		AudioManager.StopBGM();

		// Clears recognizers left by earlier scenes before registering this scene's horizontal
		// swipe.
		TouchKit.removeAllGestureRecognizers();
		TKSwipeRecognizer swp = new TKSwipeRecognizer(TKSwipeDirection.Horizontal);
		swp.gestureRecognizedEvent += OnHorizontalSwipe; 
		TouchKit.addGestureRecognizer( swp );
	}
	
	void ChangeState(SelectionState s) {
		pState = cState;
		cState = s;
		// Only y is taken from the target screen; x stays 0 and z stays -10.
		transform.position = new Vector3(0, screens[(byte)cState].position.y, -10);
		if(cState == SelectionState.STORE_LEVELS) {
			// Below 25 total stars the level store shows its first child, otherwise its second.
			if(StarCount.totalCount < 25) {
				screens[(byte)cState].GetChild(0).gameObject.SetActive(true);
				screens[(byte)cState].GetChild(1).gameObject.SetActive(false);
			}
			else {
				screens[(byte)cState].GetChild(0).gameObject.SetActive(false);
				screens[(byte)cState].GetChild(1).gameObject.SetActive(true);
			}
		}
	}
	
	void CreateLevelButtons() {
		print ("CREATE LEVEL BUTTON WINTER");
		int ctr = 0;
		Transform page = new GameObject("Page1").transform;
		pages.Add(page);
		page.localPosition = new Vector3(ctr * 20, 0, 0);
		page.parent = book.transform;
		foreach(LevelData l in LevelData.levels) {
			// Every fifth level opens a new page. For example, level 10 creates Page3 at x 10*20/5
			// = 40, so pages sit 20 units apart.
			if(ctr % 5 == 0 && ctr != 0) {
				page = new GameObject("Page" + (ctr/5+1)).transform;
				pages.Add(page);
				page.localPosition = new Vector3(ctr * 20/5, 0, 0);
				page.parent = book.transform;
			}
			GameObject levelButton = Instantiate(levelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			Button levelBtn =  levelButton.GetComponent<Button>();
			levelBtn.message = "StartLevel";
			levelBtn.target = gameObject;
			// The parameter is the level's index in LevelData.levels; StartLevel parses it back.
			levelBtn.parameter = ctr.ToString();

			levelButton.transform.parent = page;
			levelBtn.transform.localPosition = buttonPositions[ctr % 5];
			levelBtn.transform.GetChild(0).GetComponent<TextMesh>().text = l.levelName;

			Debug.Log ("l.Unlocked--------------"+l.Unlocked);
			if(l.Unlocked) {
				levelButton.transform.FindChild("Lock").gameObject.SetActive(false);
			}	
			
			// A WinterStars value of -1 leaves all star sprites hidden. Otherwise three empty
			// stars show, with a full star added for each star earned, up to three.
			if(l.WinterStars != -1) {
				levelButton.transform.FindChild("star-1-empty").gameObject.SetActive(true);
				levelButton.transform.FindChild("star-2-empty").gameObject.SetActive(true);
				levelButton.transform.FindChild("star-3-empty").gameObject.SetActive(true);
				
				if(l.WinterStars > 0)
					levelButton.transform.FindChild("star-1-full").gameObject.SetActive(true);
				if(l.WinterStars > 1)
					levelButton.transform.FindChild("star-2-full").gameObject.SetActive(true);
				if(l.WinterStars > 2)
					levelButton.transform.FindChild("star-3-full").gameObject.SetActive(true);
			}
			
			ctr++;
		}
		// The book is offset by -20 per page so the remembered page is shown; curPage 2 puts it at
		// x -40.
		book.transform.localPosition = new Vector3(-curPage * 20, 0, 0);

		// These are the starting arrow states; TweenDone recomputes them after each page move.
		if(curPage == 0) {
			lArrow.interactable = false;
		}
		if(curPage == pages.Count-1) {
			rArrow.interactable = false;
		}
	}
	
	public void promoteBtn() {
		FlurryHelper.LogEvent ("Cross Promo - Also Play");
		if (Application.internetReachability != NetworkReachability.NotReachable) {
						Application.OpenURL ("http://promo.example/also-play");
				} else {
						EtceteraAndroid.showAlert ("Not Connected", "Unable to connect to internet!", "OK");
				}
	}
	
	void Update() {
		// The back key is ignored while the purchase overlay is active.
		if(Input.GetKeyDown(KeyCode.Escape) && !overlay.activeSelf) {
			switch(cState) {
			case SelectionState.OPTIONS:
			case SelectionState.STORE_HINTS:
			case SelectionState.STORE_LEVELS:	
				ChangeState(SelectionState.LEVELS);
				break;
				
			case SelectionState.LEVELS:
				Debug.Log("case----");
				TouchKit.removeAllGestureRecognizers();
				Application.LoadLevel("ChapterSelection");
				break;
			// Payment options close back to whichever state came before them.
			case SelectionState.PAYMENT_OPTIONS:
				PaymentOptionClose();
				break;
			}
		}
	
	}
	
	void OnGUI() {
		
	}

	static int curPage = 0;
	
	/// <summary>
	/// Runs when the book tween ends. It disables an arrow only at that end of the book, releases
	/// movingPages and refreshes the page dots.
	/// </summary>
	void TweenDone() {
		if(curPage == 0) {
			lArrow.interactable = false;
		}
		else {
			lArrow.interactable = true;
		}
		if(curPage == pages.Count-1) {
			rArrow.interactable = false;
		}
		else {
			rArrow.interactable = true;
		}
		movingPages = false;
		dots.Refresh(curPage);
	}

	void OnHorizontalSwipe(TKSwipeRecognizer r) {
		if(cState != SelectionState.LEVELS || unlockMessage.activeSelf) {
			return;
		}
		
		if(!movingPages) {
			// A left swipe moves to the next page and a right swipe to the previous one, never
			// past either end.
			if(r.completedSwipeDirection == TKSwipeDirection.Left && curPage != pages.Count-1) {
				ChangePage("right");
			}
			else if(r.completedSwipeDirection == TKSwipeDirection.Right && curPage != 0) {
				ChangePage("left");
			}
		}
	}

	public void StartLevel(string levelNum)
	{
		if(movingPages) {
			return;
		}
		int l = int.Parse(levelNum);
		// Index 50 loads TutorialWinter without checking its unlocked flag. Other indices load the
		// Game scene through Loader when unlocked, or show the unlock message.
		if(l == 50)
		{
			MoPubAndroid.showBanner(false);
			Game.isReplay = false;
			Game.fromLevelEnd = false;
			// Recognizers are cleared before each scene change so this scene's swipe handler is
			// not left registered.
			TouchKit.removeAllGestureRecognizers();
			FlurryHelper.LogEvent("Winter Camp - Start Tutorial");
			Debug.Log("Tutorial Winter----"+l);
			Application.LoadLevel("TutorialWinter");
		}
		else if(LevelData.levels[l].Unlocked)
		{
			MoPubAndroid.showBanner(false);
			Game.isReplay = false;
			Game.fromLevelEnd = false;
			TouchKit.removeAllGestureRecognizers();
			Loader.LoadLevel(l);
		}
		else
		{
			LevelSelectNew.level.OpenUnlockLevel();
			unlockMessage.SetActive(true);
		}
	}
	void UnlockOkay()
	{
		unlockMessage.SetActive(false);
	}
	
	void ChangePage(string direction) {
		if(movingPages) {
			return;
		}
		// Any direction other than "left" moves one page right.
		curPage = direction == "left" ? curPage - 1 : curPage + 1;
		// Tweens for 0.5 seconds to the new offset, then calls TweenDone, which clears
		// movingPages.
		book.StartTween(book.transform.localPosition, new Vector3(-curPage * 20, 0, 0), 0.5f, TweenDone);
		movingPages = true;
	}
	
	void LevelSelect()
	{
		ChangeState(SelectionState.LEVELS);
	}
	
	void MoreHints() {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("Tapped in", "Level Select Screen");
		FlurryHelper.LogEvent ("View Get More Hint");
		ChangeState(SelectionState.STORE_HINTS);
	}
	
	public void Buy10Hints()	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
		dict.Add ("User ID", SystemInfo.deviceUniqueIdentifier);
		dict.Add ("No of Hints", GameConstants.dynamicHint10.ToString());
		dict.Add ("Price of Pack", GameConstants.costOf10Hints);
		FlurryHelper.LogEvent ("Get Hint Pack 1", dict);
		// The analytics event above is logged either way; the purchase starts only when a network
		// is reachable, otherwise an alert is shown.
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			// Keeping the product ID lets BuyWithStore start the same purchase again.
			itemToPurchase = GameConstants.HINT_PACK_10;
			overlay.SetActive(true);
			StoreManager.MakePurchase(GameConstants.HINT_PACK_10, OnHintPurchaseDone);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}

	public void Buy40Hints()	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
		dict.Add ("User ID", SystemInfo.deviceUniqueIdentifier);
		dict.Add ("No of Hints", GameConstants.dynamicHint40.ToString());
		dict.Add ("Price of Pack", GameConstants.costOf40Hints);
		FlurryHelper.LogEvent ("Get Hint Pack 2", dict);
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			itemToPurchase = GameConstants.HINT_PACK_40;
			overlay.SetActive(true);
			StoreManager.MakePurchase(GameConstants.HINT_PACK_40, OnHint40PurchaseDone);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
	
	void BuyAllLevels() {
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			if(StarCount.totalCount < 25) {
				FlurryHelper.LogEvent ("Get Unlock All Levels 1");
			}
			else {
				FlurryHelper.LogEvent ("Get Unlock All Levels 2");
			}
			overlay.SetActive(true);
			StoreManager.MakePurchase(GameConstants.ALL_LEVELS, OnPurchaseDone);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
	
	public void BuyAdFree() {
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict.Add ("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
			dict.Add ("User ID", SystemInfo.deviceUniqueIdentifier);
			FlurryHelper.LogEvent ("Get No Ads", dict);
			StoreManager.MakePurchase(GameConstants.REMOVE_ADS, OnPurchaseDone);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
	
	void ReplayLevels()
	{
		if(StarCount.totalCount < 25) {
			FlurryHelper.LogEvent ("Replay levels to Unlock 16 to 50 levels");
		}
		else {
			FlurryHelper.LogEvent ("Replay levels to Unlock 51 to 85 levels");
		}
		LevelSelect();
	}	
	
	void BuyWithStore() {
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			overlay.SetActive(true);
			StoreManager.MakePurchase(itemToPurchase, OnPurchaseDone);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
	
	void BuyWithMobile() {
	}
	
	void PaymentOptionClose()
	{
		// Swaps back to pState. Because ChangeState makes the current state the new pState, two
		// closes in a row move back and forth between the same two states.
		ChangeState(pState);		
	}
	
	public void goBackFunc () {
		TouchKit.removeAllGestureRecognizers();
		Application.LoadLevel("ChapterSelection");
	}

	public void OpenOptions()
	{
		ChangeState(SelectionState.OPTIONS);
	}
	
	void MoreGames()
	{
		Share.MoreGames();
	}
	
   public void RateUs()
	{
		
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			
			FlurryHelper.LogEvent ("Rate us - Free 3 Hint");
			// The reward is given only once: gameRated, also saved as "rated", blocks a second
			// grant and disables the rate button on LevelSelectNew.
			if(!GameConstants.gameRated)
			{
				GameConstants.gameRated = true;
				LevelSelectNew.level.rateUsButton.interactable = false;
				PlayerPrefs.SetInt("rated",1);
				PlayerPrefs.Save();
				SaveData.HintCount += 3;
				Application.OpenURL("market://details?id=com.example.fashiongame");
				
			}		
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}	
	
	void OpenSocial() {
		social.SetActive(true);
		sharing.SetActive(false);
	}
	
	void CloseSocial() {
		social.SetActive(false);
		sharing.SetActive(true);
	}
	
	void ShareFB() {
		Share.FBShare();
	}
	
	void ShareTwitter() {
		Share.TwitterShare();
	}
	
	void ShareEmail() {
		Share.EmailShare();
	}
	
	/// <summary>
	/// Waits two frames, then closes the overlay, returns to the level screen and turns ads off.
	/// Every successful purchase handled here, hint packs included, goes through this path and
	/// saves AdFree as 1.
	/// </summary>
	IEnumerator AfterPurchase() {
		yield return null;
		yield return null;
		overlay.SetActive(false);
		ChangeState(SelectionState.LEVELS);
		PlayerPrefs.SetInt("AdFree", 1);
		PlayerPrefs.Save();
		MoPubAndroid.showBanner(false);
		// AdManager._instance must already exist when this runs.
		AdManager._instance.HideThinBanner();
		// The ad-free button is hidden only when a LevelSelectNew instance is present.
		if(LevelSelectNew.level!=null)
		{
			LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
		}
			
	}
	
	
	
	void OnPurchaseDone(bool success) {
		if(success) {
			StartCoroutine(AfterPurchase());		
		}
	}
	
	/// <summary>
	/// The purchase event is logged whether or not the purchase succeeded.
	/// </summary>
	void OnHintPurchaseDone(bool success) {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
		dict.Add ("User ID", SystemInfo.deviceUniqueIdentifier);
		dict.Add ("No of Hints", GameConstants.dynamicHint10.ToString());
		dict.Add ("Price of Pack", GameConstants.costOf10Hints);
		FlurryHelper.LogEvent ("Buy Hint Pack 1", dict);
		
		if(success) {
			StartCoroutine(AfterPurchase());		
		}
	}
	
	void OnHint40PurchaseDone(bool success) {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
		dict.Add ("User ID", SystemInfo.deviceUniqueIdentifier);
		dict.Add ("No of Hints", GameConstants.dynamicHint40.ToString());
		dict.Add ("Price of Pack", GameConstants.costOf40Hints);
		FlurryHelper.LogEvent ("Buy Hint Pack 2", dict);
		
		if(success) {
			StartCoroutine(AfterPurchase());		
		}
	}
}
