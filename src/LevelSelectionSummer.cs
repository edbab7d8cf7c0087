/*
 * Runs the summer level-selection scene. On start it lays out one button per entry in
 * LevelData.levels, five to a page under the book transform, and moves this object to the screen
 * for the current SelectionState. Swipes go through ChangePage, which tweens the book and sets
 * movingPages until TweenDone restores the arrows and dots. Button callbacks switch between the
 * level list, options and store screens, launch levels, or start store purchases that show the
 * overlay until AfterPurchase hides it, and Escape steps back through the same states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectionSummer : MonoBehaviour {

    /// <summary>
    /// The values double as indexes into screens, so the screens array must follow this enum's
    /// order: LEVELS at 0 through PAYMENT_OPTIONS at 4.
    /// </summary>
    enum SelectionState : byte
    {
        LEVELS,
        OPTIONS,
        STORE_HINTS,
        STORE_LEVELS,
        PAYMENT_OPTIONS
    }

    /// <summary>
    /// cState is the screen being shown; pState keeps the one before the last ChangeState so
    /// PaymentOptionClose can return to it.
    /// </summary>
    SelectionState pState, cState;

    public Transform[] screens;
    public GameObject levelPrefab;

    /// <summary>
    /// Local positions of the five button slots on a page; level i uses slot i % 5.
    /// </summary>
    public Vector3[] buttonPositions = new Vector3[5];
    List<Transform> pages = new List<Transform>();
    public GameObject overlay;
    /// <summary>
    /// Static, so the page index survives scene reloads and the list reopens on the page last
    /// viewed; CreateLevelButtons places the book from it.
    /// </summary>
    static int curPage = 0;
    public GameObject unlockMessage;

    public PageDots dots;
    public Tween book;
    /// <summary>
    /// True while the book tween runs; blocks further page changes and level taps until TweenDone
    /// clears it.
    /// </summary>
    bool movingPages = false;

    /// <summary>
    /// Product id reused by BuyWithStore; only the hint pack buttons set it.
    /// </summary>
    string itemToPurchase = string.Empty;

    UnityEngine.UI.Button rArrow;
    UnityEngine.UI.Button lArrow;

    public GameObject social;
    public GameObject sharing;

    /// <summary>
    /// Other code sets this to open the level store once on arrival; Start clears it after use.
    /// </summary>
    public static bool openLevelStore = false;

    bool tenHints;
    bool fortyHints;

    void Start()
    {
        // The arrows are found by object name, so the scene needs objects named RightArrow and
        // LeftArrow with UI Button components; CreateLevelButtons uses them, so these lookups must
        // run first.
        rArrow = GameObject.Find("RightArrow").GetComponent<UnityEngine.UI.Button>();
        lArrow = GameObject.Find("LeftArrow").GetComponent<UnityEngine.UI.Button>();
        CreateLevelButtons();

        // Entering LEVELS first means that if the store opens next, pState is LEVELS and going
        // back from the store leads to the level list.
        ChangeState(SelectionState.LEVELS);
        if (openLevelStore)
        {
            ChangeState(SelectionState.STORE_LEVELS);
            openLevelStore = false;
        }

        MoPubAndroid.showBanner(true);
        AudioManager.StopBGM();


        // Clears the recognizers left by the previous scene before registering the horizontal
        // swipe handler.
        TouchKit.removeAllGestureRecognizers();
        TKSwipeRecognizer recognizer = new TKSwipeRecognizer(TKSwipeDirection.Horizontal);
        recognizer.gestureRecognizedEvent += OnHorizontalSwipe;
        TouchKit.addGestureRecognizer(recognizer);
    }

    void ChangeState(SelectionState s)
    {
        // Records the previous state, then moves this object to the matching screen's height at z
        // = -10 with x = 0.
        pState = cState;
        cState = s;

        transform.position = new Vector3(0, screens[(byte)cState].position.y, -10);
        if(cState == SelectionState.STORE_LEVELS)
        {
            // The level store shows child 0 below 25 total stars and child 1 at 25 or more; for
            // example, 24 stars shows child 0 and 25 shows child 1.
            if (StarCount.totalCount < 25)
            {
                screens[(byte)cState].GetChild(0).gameObject.SetActive(true);
                screens[(byte)cState].GetChild(1).gameObject.SetActive(false);
               
            }
            else
            {
                screens[(byte)cState].GetChild(0).gameObject.SetActive(false);
                screens[(byte)cState].GetChild(1).gameObject.SetActive(true);
                
            }
        }
    }

    void CreateLevelButtons()
    {
        print("CREATE LEVEL BUTTON SUMMER");
        int i = 0;
        // Page k sits at x = 20 * k inside the book: the first page is at 0, and later pages use i
        // * 20 / 5 with i = 5k, so i = 10 places Page3 at x = 40.
        Transform page = new GameObject("Page1").transform;
        pages.Add(page);
        page.localPosition = new Vector3(i * 20, 0, 0);
        page.parent = book.transform;

        foreach (LevelData l in LevelData.levels)
        {
            // A new page starts at every fifth level after the first, so levels 0-4 go on Page1
            // and levels 5-9 on Page2.
            if (i % 5 == 0 && i != 0)
            {
                page = new GameObject("Page" + (i / 5 + 1)).transform;
                pages.Add(page);
                page.localPosition = new Vector3(i * 20 / 5, 0, 0);
                page.parent = book.transform;
            }
            // Each button gets the method name StartLevel, this object as its target and its level
            // index as a string, which StartLevel parses back.
            GameObject levelButton = (GameObject)Instantiate(levelPrefab, Vector3.zero, Quaternion.identity);
            Button b = levelButton.GetComponent<Button>();
            b.message = "StartLevel";
            b.target = gameObject;
            b.parameter = i.ToString();
            levelButton.transform.parent = page;
            b.transform.localPosition = buttonPositions[i % 5];
            b.transform.GetChild(0).GetComponent<TextMesh>().text = l.levelName;
            Debug.Log("l.Unlocked--------------" + l.Unlocked);
            // The Lock child keeps its prefab state for locked levels and is hidden only for
            // unlocked ones.
            if (l.Unlocked)
                levelButton.transform.FindChild("Lock").gameObject.SetActive(false);
            // A SummerStars value of -1 leaves the star children as they are in the prefab. Any
            // other value shows three empty stars plus one full star per earned star, so 2 turns
            // on full stars 1 and 2.
            if (l.SummerStars != -1)
            {
                levelButton.transform.FindChild("star-1-empty").gameObject.SetActive(true);
                levelButton.transform.FindChild("star-2-empty").gameObject.SetActive(true);
                levelButton.transform.FindChild("star-3-empty").gameObject.SetActive(true);

                if (l.SummerStars > 0)
                    levelButton.transform.FindChild("star-1-full").gameObject.SetActive(true);
                if (l.SummerStars > 1)
                    levelButton.transform.FindChild("star-2-full").gameObject.SetActive(true);
                if (l.SummerStars > 2)
                    levelButton.transform.FindChild("star-3-full").gameObject.SetActive(true);
            }
           
            i++;
        }

        // Puts the page at curPage in view; curPage 2 gives x = -40.
        book.transform.localPosition = new Vector3(-curPage * 20, 0, 0);

        // Disables an arrow at either end of the range; with a single page both are disabled.
        if (curPage == 0)
        {

            lArrow.interactable = false;
        }
        if (curPage == (pages.Count - 1))
        {
            rArrow.interactable = false;
        }

    }

    public void promoteBtn()
    {

        FlurryHelper.LogEvent("Cross Promo - Also Play");
        // Opens the link only when a network is reachable; otherwise it shows a native alert.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL("http://promo.example/also-play");
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    void Update()
    {
        // Escape is ignored while the overlay is up, which the purchase flows show until
        // AfterPurchase hides it.
        if (Input.GetKeyDown(KeyCode.Escape) && !overlay.activeSelf)
        {
            switch (cState)
            {
                // Sub-screens return to the level list; from the list itself, Escape removes the
                // swipe recognizers and loads the chapter selection scene.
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
                // Payment options go back to whichever state came before them.
                case SelectionState.PAYMENT_OPTIONS:
                    PaymentOptionClose();
                    break;
            }
        }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// The book tween calls this when it ends. It sets both arrows from the new curPage, allows
    /// page moves again and updates the page dots.
    /// </summary>
    void TweenDone()
    {
        if (curPage == 0)
        {

            lArrow.interactable = false;
        }
        else
        {
            lArrow.interactable = true;
        }

        if (curPage == (pages.Count - 1))
        {
            rArrow.interactable = false;
        }
        else
        {
            rArrow.interactable = true;
        }

        movingPages = false;
        dots.Refresh(curPage);
    }

    void OnHorizontalSwipe(TKSwipeRecognizer r)
    {
        // Swipes turn pages only on the level list and only while no unlock message is shown.
        if (cState != SelectionState.LEVELS || unlockMessage.activeSelf)
            return;



        if (!movingPages)
            if (r.completedSwipeDirection == TKSwipeDirection.Left)
            {

                if (curPage != (pages.Count - 1))
                {

                    ChangePage("right");
                }
            }
            else if (r.completedSwipeDirection == TKSwipeDirection.Right)
            {
                if (curPage != 0)
                {
                    ChangePage("left");
                }
            }
    }

    public void StartLevel(string levelNum)
    {
        // Taps made while a page slides are dropped.
        if (movingPages)
            return;
        // The parameter comes from i.ToString in CreateLevelButtons, so it parses to the level
        // index.
        int l = int.Parse(levelNum);

        // Index 30 loads the TutorialSummer scene without checking its unlock state.
        if (l == 30)
        {
            MoPubAndroid.showBanner(false);
            Game.isReplay = false;
            Game.fromLevelEnd = false;
            TouchKit.removeAllGestureRecognizers();

            FlurryHelper.LogEvent("Summer Holidays - Start Tutorial");
            Debug.Log("Tutorial SUmmer----" + l);
            Application.LoadLevel("TutorialSummer");
            return;
        }
        // Unlocked levels clear the replay flags, hide the banner and remove swipe recognizers
        // before loading. Locked ones show the unlock message, which also blocks swipes until
        // UnlockOkay hides it.
        if (LevelData.levels[l].Unlocked)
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

    void ChangePage(string direction)
    {
        if (movingPages)
            return;

        // Any direction other than "left" moves forward; from page 1, "left" targets x = 0.
        // OnHorizontalSwipe checks the bounds before it calls this.
        curPage = direction == "left" ? curPage - 1 : curPage + 1;
        book.StartTween(book.transform.localPosition, new Vector3(-curPage * 20, 0, 0), .5f, TweenDone);
        // TweenDone clears this flag when the slide finishes.
        movingPages = true;
    }

    void LevelSelect()
    {
        ChangeState(SelectionState.LEVELS);
    }

    void MoreHints()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Tapped in", "Level Select Screen");
        FlurryHelper.LogEvent("View Get More Hint");
        ChangeState(SelectionState.STORE_HINTS);

    }

    /// <summary>
    /// Logs the pack details. If online, it stores the product for BuyWithStore, shows the overlay
    /// and starts the purchase with OnHintPurchaseDone as the callback.
    /// </summary>
    public void Buy10Hints()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        dict.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        dict.Add("No of Hints", GameConstants.dynamicHint10.ToString());
        dict.Add("Price of Pack", GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Get Hint Pack 1", dict);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            itemToPurchase = GameConstants.HINT_PACK_10;
            overlay.SetActive(true);
            StoreManager.MakePurchase(GameConstants.HINT_PACK_10, OnHintPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    /// <summary>
    /// Same flow as Buy10Hints, using the 40-hint pack constants and OnHint40PurchaseDone.
    /// </summary>
    public void Buy40Hints()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        dict.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        dict.Add("No of Hints", GameConstants.dynamicHint40.ToString());
        dict.Add("Price of Pack", GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Get Hint Pack 2", dict);
        if (Application.internetReachability != NetworkReachability.NotReachable)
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

    /// <summary>
    /// The event name depends on the same 25-star threshold that ChangeState uses to pick the store
    /// screen's child.
    /// </summary>
    void BuyAllLevels()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (StarCount.totalCount < 25)
            {
                FlurryHelper.LogEvent("Get Unlock All Levels 1");
            }
            else
            {
                FlurryHelper.LogEvent("Get Unlock All Levels 2");
            }
            overlay.SetActive(true);
            StoreManager.MakePurchase(GameConstants.ALL_LEVELS, OnPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    public void BuyAdFree()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
            dict.Add("User ID", SystemInfo.deviceUniqueIdentifier);
            FlurryHelper.LogEvent("Get No Ads", dict);
            StoreManager.MakePurchase(GameConstants.REMOVE_ADS, OnPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    /// <summary>
    /// Logs an event chosen by the 25-star threshold, then returns to the level list.
    /// </summary>
    void ReplayLevels()
    {
        if (StarCount.totalCount < 25)
        {
            FlurryHelper.LogEvent("Replay levels to Unlock 16 to 50 levels");
        }
        else
        {
            FlurryHelper.LogEvent("Replay levels to Unlock 51 to 85 levels");
        }
        LevelSelect();
    }

    /// <summary>
    /// Buys whatever product id itemToPurchase holds, which the last hint pack button set.
    /// </summary>
    void BuyWithStore()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            overlay.SetActive(true);
            StoreManager.MakePurchase(itemToPurchase, OnPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    void BuyWithMobile()
    {
    }

    /// <summary>
    /// Switches back to the state before the last ChangeState.
    /// </summary>
    void PaymentOptionClose()
    {
        ChangeState(pState);
    }

    public void goBackFunc()
    {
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

    /// <summary>
    /// When online it logs the tap. The first rating sets gameRated, disables the rate button,
    /// stores rated = 1, adds 3 hints and opens the store page; later taps only log.
    /// </summary>
    public void RateUs()
    {
		if(Application.internetReachability != NetworkReachability.NotReachable)
        {
		FlurryHelper.LogEvent("Rate us - Free 3 Hint");
        if (!GameConstants.gameRated)
        {
            GameConstants.gameRated = true;
                LevelSelectNew.level.rateUsButton.interactable = false;
            PlayerPrefs.SetInt("rated", 1);
            PlayerPrefs.Save();
            SaveData.HintCount += 3;
                Application.OpenURL("market://details?id=com.ralnovan.bffhsfashion2");
            }
        }
		else
		{
			EtceteraAndroid.showAlert( "Not Connected", "Unable to connect to internet!", "OK" );
		}
    }

    void OpenSocial()
    {
        // The social and sharing panels toggle opposite each other; CloseSocial reverses this.
        social.SetActive(true);
        sharing.SetActive(false);
    }

    void CloseSocial()
    {
        social.SetActive(false);
        sharing.SetActive(true);
    }

    void ShareFB()
    {
        Share.FBShare();
    }

    void ShareTwitter()
    {
        Share.TwitterShare();
    }

    void ShareEmail()
    {
        Share.EmailShare();
    }

    /// <summary>
    /// Waits two frames, then hides the overlay and returns to the level list. It also stores
    /// AdFree = 1, hides both banners and, if the LevelSelectNew instance exists, hides its ad-free
    /// button.
    /// </summary>
    IEnumerator AfterPurchase()
    {
        yield return null;
        yield return null;

        overlay.SetActive(false);
        ChangeState(SelectionState.LEVELS);
        PlayerPrefs.SetInt("AdFree", 1);
        PlayerPrefs.Save();
        MoPubAndroid.showBanner(false);
        AdManager._instance.HideThinBanner();
        if(LevelSelectNew.level != null)
            LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs AfterPurchase only on success; on failure this method changes nothing.
    /// </summary>
    void OnPurchaseDone(bool success)
    {
        if (success)
            StartCoroutine(AfterPurchase());
    }

    /// <summary>
    /// Logs the pack purchase whether or not it succeeded, then continues like OnPurchaseDone.
    /// </summary>
    void OnHintPurchaseDone(bool success)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        dict.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        dict.Add("No of Hints", GameConstants.dynamicHint10.ToString());
        dict.Add("Price of Pack", GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 1", dict);
        if (success)
            StartCoroutine(AfterPurchase());
    }

    /// <summary>
    /// Same as OnHintPurchaseDone, but logs the 40-hint pack values.
    /// </summary>
    void OnHint40PurchaseDone(bool success)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        dict.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        dict.Add("No of Hints", GameConstants.dynamicHint40.ToString());
        dict.Add("Price of Pack", GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 2", dict);
        if (success)
            StartCoroutine(AfterPurchase());

    }
}
