/*
 * Drives a level-select scene: it lays level buttons out on horizontally scrolling pages, moves
 * this object between stacked screens (level list, options, two stores, payment options), and
 * routes the store, rating and sharing buttons. Start builds the pages, shows the level screen and
 * registers a horizontal swipe recognizer. Swipes call ChangePage, which tweens the book and sets
 * movingPages until the TweenDone callback clears it and refreshes the arrows and page dots.
 * cState and pState hold the current and previous screen, so the Escape handler in Update and
 * PaymentOptionClose can step back. Purchase methods show a blocking overlay, pass a completion
 * callback to StoreManager, and on success run AfterPurchase. curPage and openLevelStore are
 * static, so they keep their values when this scene is loaded again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// The byte values double as indices into screens, so screens must list at least five
    /// transforms in this exact order.
    /// </summary>
    enum SelectionState : byte
    {
        LEVELS = 0,
        OPTIONS,
        STORE_HINTS,
        STORE_LEVELS,
        PAYMENT_OPTIONS
    }

    /// <summary>
    /// cState is the screen now shown and pState the one before it. ChangeState sets both, and
    /// PaymentOptionClose uses pState to go back.
    /// </summary>
    SelectionState pState, cState;        

    public Transform[] screens;
    public GameObject levelPrefab;
    public GameObject overlay;
    public GameObject unlockMessage;
    public PageDots dots;
    public Tween book;

    /// <summary>
    /// Local positions for the five button slots on a page. CreateLevelButtons indexes it with
    /// levelNum % 5, so it must have five entries.
    /// </summary>
    public Vector3[] buttonPositions = new Vector3[5];

    /// <summary>
    /// One transform per page of five levels, in order. curPage indexes this list and its last
    /// index is the right-hand limit for paging.
    /// </summary>
    List<Transform> pages = new List<Transform>();            
    /// <summary>
    /// True from the start of a page tween until TweenDone runs. While it is set, swipes,
    /// ChangePage and StartLevel do nothing.
    /// </summary>
    bool movingPages = false;                                        

    /// <summary>
    /// Static, so the book reopens on the page last viewed when the scene is reloaded.
    /// </summary>
    static int curPage = 0;

    
    bool tenHints = false;                                           
    bool fortyHints = false;                                         
    string itemToPurchase = string.Empty;

    UnityEngine.UI.Button rArrow, lArrow;                                           

    public GameObject social, sharing;                                      

    /// <summary>
    /// When set before this scene loads, Start opens the level store directly and clears the flag,
    /// so later loads start on the level list.
    /// </summary>
    public static bool openLevelStore = false;                       

    void Start()
    {
        // Both arrows must exist under these names in the scene; CreateLevelButtons and TweenDone
        // use them to enable or disable paging.
        rArrow = GameObject.Find("RightArrow").GetComponent<UnityEngine.UI.Button>();     
        lArrow = GameObject.Find("LeftArrow").GetComponent<UnityEngine.UI.Button>();      
        CreateLevelButtons();

        // Selecting LEVELS first means that opening the store below leaves pState as LEVELS.
        ChangeState(SelectionState.LEVELS);                          

        if (openLevelStore)                                          
        {
            ChangeState(SelectionState.STORE_LEVELS);
            openLevelStore = false;
        }

        MoPubAndroid.showBanner(true);
		AudioManager.StopBGM ();

		// Clears recognizers left from earlier scenes before adding this one, so swipe handlers
		// don't stack. Every exit path here clears them again before loading another scene.
		TouchKit.removeAllGestureRecognizers(); 
		TKSwipeRecognizer swipeRecognizer = new TKSwipeRecognizer( TKSwipeDirection.Horizontal );                                            
		swipeRecognizer.gestureRecognizedEvent += ( r ) => OnHorizontalSwipe(r);
		TouchKit.addGestureRecognizer( swipeRecognizer );
    }

    void ChangeState(SelectionState s)
    {
        pState = cState;
        cState = s;
        
        // Keeps x at zero and z at -10 and takes only the y of the chosen screen, so the screens
        // are stacked vertically.
        transform.position = new Vector3(0.0f, screens[(byte)cState].position.y, -10.0f);          

        
        // The level store has two versions: child 0 is shown below 25 total stars and child 1 from
        // 25 up. For example, 24 stars shows child 0 and 25 shows child 1.
        if (cState == SelectionState.STORE_LEVELS)
        {            
            if(StarCount.totalCount < 25)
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

    public void goBackFunc()
    {
        TouchKit.removeAllGestureRecognizers();
		Application.LoadLevel("ChapterSelection");
    }

    /// <summary>
    /// Groups levels into pages of five, each page 20 units to the right of the last, all parented
    /// to the book. The book is then offset by -curPage * 20 so the remembered page is in view.
    /// </summary>
    void CreateLevelButtons()
    {
        int levelNum = 0;

        
        Transform page = new GameObject("Page1").transform;                                              
        pages.Add(page);                                                                                 
        // levelNum is still 0 here, so the first page sits at x = 0.
        page.localPosition = new Vector3(levelNum * 20, 0.0f, 0.0f);                                     
        page.parent = book.transform;                                                                    

        
        foreach (LevelData level in LevelData.levels)                                                    
        {
            
            // Starts a new page at every fifth level after the first. For example, levelNum 5
            // creates "Page2" at x = 5 * 20 / 5 = 20, and levelNum 10 creates "Page3" at x = 40.
            if (levelNum % 5 == 0 && levelNum != 0)                                                      
            {                                                                                            
                page = new GameObject("Page" + (levelNum / 5 + 1)).transform;                       
                pages.Add(page);                                                                     
                page.localPosition = new Vector3((levelNum * 20 / 5), 0.0f, 0.0f);                  
                page.parent = book.transform;                                                       
            }                                                                                           

            
            GameObject levelButton = Instantiate(levelPrefab, Vector3.zero, Quaternion.identity) as GameObject;      
            // This Button is the project's own type, with message, target and parameter fields,
            // not UnityEngine.UI.Button. Pressing it sends StartLevel to this object with the
            // level index as a string.
            Button button = levelButton.GetComponent<Button>();                                                       
            button.message = "StartLevel";                                                                            
            button.target = gameObject;                                                                               
            button.parameter = levelNum.ToString();                                                                   

            levelButton.transform.parent = page;                                                                      
            // The slot repeats every five levels. For example, level 7 uses buttonPositions[2] on
            // the second page.
            button.transform.localPosition = buttonPositions[levelNum % 5];                                           
            button.transform.GetChild(0).GetComponent<TextMesh>().text = level.levelName;                             

            if (level.Unlocked)                                                                                       
            {
                levelButton.transform.FindChild("Lock").gameObject.SetActive(false);                                  
            }
            // A Stars value of -1 shows no star icons. Otherwise all three empty stars are shown
            // and one full star is added for each earned star, so a value of 2 shows the first two
            // full.
            if (level.Stars != -1)                                                                                    
            {
                levelButton.transform.FindChild("star-1-empty").gameObject.SetActive(true);                           
                levelButton.transform.FindChild("star-2-empty").gameObject.SetActive(true);                           
                levelButton.transform.FindChild("star-3-empty").gameObject.SetActive(true);                           

                if (level.Stars > 0) levelButton.transform.FindChild("star-1-full").gameObject.SetActive(true);       
                if (level.Stars > 1) levelButton.transform.FindChild("star-2-full").gameObject.SetActive(true);       
                if (level.Stars > 2) levelButton.transform.FindChild("star-3-full").gameObject.SetActive(true);       

            }

            levelNum++;                                                                                     
        }

        book.transform.localPosition = new Vector3(-curPage * 20, 0.0f, 0.0f);                              

        // With a single page both checks hold, and both arrows start disabled.
        if (curPage == 0)
            lArrow.interactable = false;
        if (curPage == pages.Count - 1)
            rArrow.interactable = false;
    }

    public void promoteBtn()                                         
    {
        FlurryHelper.LogEvent("Cross Promo - Also Play");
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
        // Escape is ignored while the purchase overlay is up, so the screen can't change during a
        // purchase.
        if (Input.GetKeyDown(KeyCode.Escape) && !overlay.activeSelf)             
        {
            switch (cState)
            {
                // Store and options screens always return to the level list, whatever pState
                // holds. Only PAYMENT_OPTIONS goes back to the previous screen.
                case SelectionState.OPTIONS:
                case SelectionState.STORE_HINTS:
                case SelectionState.STORE_LEVELS:
                    ChangeState(SelectionState.LEVELS);                                              
                    break;
                case SelectionState.LEVELS:
                    Debug.Log("levelselection----");
					TouchKit.removeAllGestureRecognizers(); 
					Application.LoadLevel("ChapterSelection");
                    break;
                case SelectionState.PAYMENT_OPTIONS:
                    PaymentOptionClose();                                                            
                    break;
                default:
                    break;
            }
        }
    }
    void OnGUI()
    {
    }
    /// <summary>
    /// Called by the book tween when it ends. Sets each arrow from the new curPage, releases
    /// movingPages and moves the page dots.
    /// </summary>
    void TweenDone()
    {
        if (curPage == 0)
            lArrow.interactable = false;
        else
            lArrow.interactable = true;
        if (curPage == pages.Count - 1)
            rArrow.interactable = false;
        else
            rArrow.interactable = true;

        movingPages = false;                                                                         
        dots.Refresh(curPage);                                                                       
    }
    /// <summary>
    /// A leftward swipe moves to the next page (ChangePage "right") and a rightward swipe to the
    /// previous one. The page-count checks here are the only bounds guard, because ChangePage does
    /// no clamping. Swipes are ignored off the level screen or while the unlock message is open.
    /// </summary>
    void OnHorizontalSwipe(TKSwipeRecognizer r)
    {        
        if (cState != SelectionState.LEVELS || unlockMessage.activeSelf)                             
            return;
        if(!movingPages)
        {
            if (r.completedSwipeDirection == TKSwipeDirection.Left && curPage != pages.Count - 1)
                ChangePage("right");
            else if (r.completedSwipeDirection == TKSwipeDirection.Right && curPage != 0)
                ChangePage("left");
        }
    }
    public void StartLevel(string levelNum)                                                          
    {

        if (movingPages)                                                                             
            return;

        // levelNum comes from the button parameter set in CreateLevelButtons, so it is always a
        // decimal index into LevelData.levels.
        int num = int.Parse(levelNum);                                                               

        // Index 0 always loads the tutorial scene without checking Unlocked.
        if(num == 0)                                                                                 
        {
            MoPubAndroid.showBanner(false);
            Game.isReplay = false;                                                                   
            Game.fromLevelEnd = false;
            TouchKit.removeAllGestureRecognizers();                                                  
            FlurryHelper.LogEvent("End of School Year - Start Tutorial");
            Application.LoadLevel("Tutorial");                                                       
            return;
        }

        if (LevelData.levels[num].Unlocked)                                                          
        {
            MoPubAndroid.showBanner(false);
            Game.isReplay = false;                                                                   
            Game.fromLevelEnd = false;
            TouchKit.removeAllGestureRecognizers();                                                  
            Loader.LoadLevel(num);                                                                   
        }

        else                                                                                         
        {
            // A locked level opens the unlock prompt here, and the unlockMessage panel also blocks
            // swipes until UnlockOkay hides it.
            LevelSelectNew.level.OpenUnlockLevel();
            unlockMessage.SetActive(true);                                                           
        }
    }
    void UnlockOkay()                                                                                
    {
        unlockMessage.SetActive(false);
    }

    /// <summary>
    /// Moves curPage by one and tweens the book to -curPage * 20 over 0.5 seconds. For example,
    /// going right from page 1 tweens to x = -40. Callers must keep curPage within 0 and
    /// pages.Count - 1.
    /// </summary>
    void ChangePage(string direction)                                                                
    {

        if (movingPages)                                                                             
            return;

        curPage = (direction == "left" ? curPage - 1 : curPage + 1);                                 

        book.StartTween(book.transform.localPosition, new Vector3(-curPage * 20, 0.0f, 0.0f), 0.5f, TweenDone);             
        movingPages = true;                                                                          
    }

    #region METHODS_CALLED_BUY_BUTTON_PRESS
    /// <summary>
    /// The methods in this region are reached by name from the scene's message-based buttons, so
    /// renaming them breaks those buttons.
    /// </summary>
    void LevelSelect()                                                                               
    {
        ChangeState(SelectionState.LEVELS);                                                          
    }

    void MoreHints()                                                                                 
    {
        Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
        FlurryParams.Add("Tapped in", "Level Select Screen");
        FlurryHelper.LogEvent("View Get More Hint", FlurryParams);

        ChangeState(SelectionState.STORE_HINTS);                                                     
    }
    /// <summary>
    /// The analytics event is logged before the connection check, so it records the tap even when
    /// offline. itemToPurchase is stored so that BuyWithStore can retry the same pack.
    /// </summary>
    public void Buy10Hints()                                                                         
    {
        Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
        FlurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        FlurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        FlurryParams.Add("No of Hints", GameConstants.dynamicHint10.ToString());
        FlurryParams.Add("Price of Pack", GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Get Hint Pack 1", FlurryParams);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            itemToPurchase = GameConstants.HINT_PACK_10;

            // The overlay blocks Escape in Update until AfterPurchase hides it.
            overlay.SetActive(true);
            StoreManager.MakePurchase(GameConstants.HINT_PACK_10, OnHintPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    public void Buy40Hints()
    {
        Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
        FlurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        FlurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        FlurryParams.Add("No of Hints", GameConstants.dynamicHint40.ToString());
        FlurryParams.Add("Price of Pack", GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Get Hint Pack 2", FlurryParams);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            itemToPurchase = GameConstants.HINT_PACK_40;

            overlay.SetActive(true);
            StoreManager.MakePurchase(GameConstants.HINT_PACK_40, On40HintPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }


    /// <summary>
    /// The event name depends on which version of the level store is showing, using the same
    /// 25-star split as ChangeState.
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

    /// <summary>
    /// Unlike the other purchases, this one shows no overlay before calling the store.
    /// </summary>
    public void BuyAdFree()                                                                          
    {
        
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
            FlurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
            FlurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
            FlurryHelper.LogEvent("Get No Ads", FlurryParams);
            StoreManager.MakePurchase(GameConstants.REMOVE_ADS, OnPurchaseDone);
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }                                                                                                 

    /// <summary>
    /// Logs an event that depends on the 25-star split, then returns to the level list.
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
    #endregion

    #region PURCHASE
    /// <summary>
    /// Buys whatever item Buy10Hints or Buy40Hints last stored in itemToPurchase, and completes
    /// through OnPurchaseDone.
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
    /// Returns to whichever screen was showing before the current one.
    /// </summary>
    void PaymentOptionClose()                                                                        
    {
        ChangeState(pState);                                                                         
    }
    #endregion

    #region SETTINGS_BUTTON_PRESS
    public void OpenOptions()                                                                        
    {
        ChangeState(SelectionState.OPTIONS);                                                         
    }

    void MoreGames()
    {
        Share.MoreGames();
    }

    public void  RateUs()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FlurryHelper.LogEvent("Rate us - Free 3 Hint");
            
            // The reward is granted only once. After gameRated is set, later taps log the event
            // but skip the hints, the store page and the button change. The "rated" preference
            // stores the flag across sessions.
            if(!GameConstants.gameRated)
            {
                GameConstants.gameRated = true;
                LevelSelectNew.level.rateUsButton.interactable = false;

                PlayerPrefs.SetInt("rated", 1);
                PlayerPrefs.Save();

                // Adds three hints before the store page opens.
                SaveData.HintCount += 3;

                Application.OpenURL("market://details?id=com.example.fashiongame");
            }
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }
    /// <summary>
    /// The social and sharing panels are kept in opposite states, so exactly one of the two is
    /// active after either call.
    /// </summary>
    void OpenSocial()                                                                                
    {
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
    #endregion


    /// <summary>
    /// Waits two frames before changing the UI, then hides the overlay and returns to the level
    /// list. It also sets and saves the AdFree preference, hides both banners, and removes the
    /// ad-free button when a LevelSelectNew instance exists. Every successful purchase routed here
    /// gets all of these steps.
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

        if (LevelSelectNew.level != null)
        {
            LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
        }

        
    }
    /// <summary>
    /// A failed purchase does nothing here; only success starts AfterPurchase.
    /// </summary>
    void OnPurchaseDone(bool success)                                                                
    {
        if (success)
            StartCoroutine(AfterPurchase());                                                         
    }

    /// <summary>
    /// Logs the purchase event whether or not it succeeded; only success starts AfterPurchase.
    /// </summary>
    void On40HintPurchaseDone(bool success)
    {
        Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
        FlurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        FlurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        FlurryParams.Add("No of Hints", GameConstants.dynamicHint40.ToString());
        FlurryParams.Add("Price of Pack", GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 2", FlurryParams);
        if (success)
            StartCoroutine(AfterPurchase());
    }                                                               

    /// <summary>
    /// Same flow as On40HintPurchaseDone, but with the ten-hint pack's count and price in the
    /// event.
    /// </summary>
    void OnHintPurchaseDone(bool success)
    {
        Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
        FlurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        FlurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        FlurryParams.Add("No of Hints", GameConstants.dynamicHint10.ToString());
        FlurryParams.Add("Price of Pack", GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 1", FlurryParams);
        if (success)
            StartCoroutine(AfterPurchase());
    }
}
