/* 
 * this class is responsible for showing UI for
 * the player to choose new level to play.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A static reference is set in Awake so other scripts can reach the live screen. currentWindow
/// records which panel is open, and both swipe handling and the Escape key depend on it.
/// </summary>
public class LevelSelectNew : MonoBehaviour
{
    /// <summary>
    /// Valid only after this screen's Awake has run; StoreManager checks it for null before using
    /// it.
    /// </summary>
    public static LevelSelectNew level;
    /// <summary>
    /// Escape in Update backs out one step based on this value: store and options go to level
    /// select, the VIP panel goes to options, the unlock panel goes to level select, and level
    /// select leaves the scene.
    /// </summary>
    public enum AllWindows
    {
        LEVEL_SELECT,
        OPTIONS,
        STORE,
        UNLOCKPANEL,
        VIPPANEL,
        OTHER
    }

    public AllWindows currentWindow;

    public GameObject levelSelectPanel;
    public GameObject optionsPanel;
    public GameObject storePanel, unlockLevel, feedbackButtons;

    public static int[] levelStars;

    public Transform[] dots;
    /// <summary>
    /// Target anchored x of the pages strip for each page. Update indexes it with counter, so
    /// counter must stay below its length, and NextPage enforces that limit.
    /// </summary>
    public int[] pagePos;
    /// <summary>
    /// Zero-based page index; each page holds five levels, which is why Start divides the last
    /// played level's offset by 5.
    /// </summary>
    int counter = 0;
    public RectTransform pages;
    public UnityEngine.UI.Button leftButton;
    public UnityEngine.UI.Button rightButton;
    public GameObject notEnoughStarsToPlay;
    public Sprite dotHightLight, dotSimple;
    public Text purchaseTextOne;
    public Text purchaseTextTwo;
    /// <summary>
    /// Mouse x recorded at press, compared on release to detect a swipe.
    /// </summary>
    float startPos;

    public GameObject vipPanel;
    public UnityEngine.UI.Button rateUsButton, adFreeButton;

    public bool achievementLogin = false;
    public RectTransform googleButton;
    // Use this for initialization
    void Awake()
    {
        // Set in Awake rather than Start so the instance already exists when other objects run
        // their Start methods.
        level = this;
    }

    void Start()
    {
        // The spring branch runs only when the last played level is under 30 and the scene is
        // LevelSelection. For example, last played 17 gives counter 17 / 5 = 3, so the strip opens
        // on the fourth page with the left arrow shown.
        if (GameConstants.lastPlayedLevel < 30 && Application.loadedLevelName == "LevelSelection")
        {
            counter = GameConstants.lastPlayedLevel / 5;
            if (GameConstants.lastPlayedLevel > 4)
            {
                RefreshDots();
                leftButton.gameObject.SetActive(true);
            }
            else
            {
                // On the first page RefreshDots is skipped, so only dot 0 is set and the other
                // dots keep their scene sprites.
                dots[0].GetComponent<Image>().sprite = dotHightLight;
                leftButton.gameObject.SetActive(false);
            }
            // Levels 25 to 29 give counter 5, and for them the right arrow starts hidden.
            if (GameConstants.lastPlayedLevel >= 25)
            {
                rightButton.gameObject.SetActive(false);
            }

        }
        else if (Application.loadedLevelName == "LevelSelectionSummer")
        {
            // A stored 49 is reset to 30, so the summer screen opens on its first page; the winter
            // branch does the same with 69 and 50.
            if(GameConstants.lastPlayedLevelSummer == 49)
                GameConstants.lastPlayedLevelSummer = 30;
            // Summer levels start at 30, so that offset is subtracted first; level 42 gives (42 -
            // 30) / 5 = 2.
            counter = (GameConstants.lastPlayedLevelSummer - 30) / 5;

            if (GameConstants.lastPlayedLevelSummer > 34)
            {
                RefreshDots();
                leftButton.gameObject.SetActive(true);
            }
            else
            {
                dots[0].GetComponent<Image>().sprite = dotHightLight;
                leftButton.gameObject.SetActive(false);
            }
            if (GameConstants.lastPlayedLevelSummer >= 45)
            {
                rightButton.gameObject.SetActive(false);
            }
        }
        else if (Application.loadedLevelName == "LevelSelectionWinter")
        {
            if (GameConstants.lastPlayedLevelWinter == 69)
                GameConstants.lastPlayedLevelWinter = 50;
            counter = (GameConstants.lastPlayedLevelWinter - 50) / 5;

            if (GameConstants.lastPlayedLevelWinter > 54)
            {
                RefreshDots();
                leftButton.gameObject.SetActive(true);
            }
            else
            {
                dots[0].GetComponent<Image>().sprite = dotHightLight;
                leftButton.gameObject.SetActive(false);
            }
            if (GameConstants.lastPlayedLevelWinter >= 65)
            {
                rightButton.gameObject.SetActive(false);
            }
        }
        print("GameConstants.lastPlayedLevel----" + GameConstants.lastPlayedLevel);
        print("GameConstants.lastPlayedLevelWinter----" + GameConstants.lastPlayedLevelWinter);
        print("Unlocked----" + LevelData.levels[Game.levelNum].levelIndex);
        // On entry this shows the banner ad, hides the thin banner and stops background music.
        MoPubAndroid.showBanner(true);
        AdManager._instance.HideThinBanner();
        AudioManager.StopBGM();
        // Ad-free players lose the ad-free button, a rated game disables rate-us, and once an
        // email has been sent the feedback buttons are hidden.
        if (GameConstants.isAdFree)
        {
            adFreeButton.gameObject.SetActive(false);
        }

        print("GameConstants.gameRated-----" + GameConstants.gameRated);
        if (GameConstants.gameRated)
        {
            rateUsButton.interactable = false;
        }

        if (GameConstants.emailIDSent == true)
        {
            HideFeedbackButtons();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Every press records its x, even when another window is open.
        if (Input.GetMouseButtonDown(0))
        {
            //start dragging
            startPos = Input.mousePosition.x;
        }
        // Swipes count only while level select is open. A move of more than 50 pixels right goes
        // back a page, and more than 50 left goes forward; for example, press at 300 and release
        // at 220 gives -80, so NextPage runs.
        if (Input.GetMouseButtonUp(0) && currentWindow == AllWindows.LEVEL_SELECT)
        {
            if (Input.mousePosition.x - startPos > 50)
            {
                PrevPage();
            }
            else if (Input.mousePosition.x - startPos < -50)
            {
                NextPage();
            }
        }


        // Right-clicking in the macOS editor reloads the current scene.
        if (Application.platform == RuntimePlatform.OSXEditor && Input.GetMouseButtonDown(1))
            Application.LoadLevel(Application.loadedLevel);

        // Each frame the strip moves 5 * deltaTime of the remaining distance toward
        // pagePos[counter], about 8 percent per frame at 60 fps, so page changes animate instead
        // of jumping.
        pages.anchoredPosition = Vector2.Lerp(pages.anchoredPosition, new Vector2(pagePos[counter], pages.anchoredPosition.y), 5 * Time.deltaTime);


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            print("currentWindow-----" + currentWindow);
            if (currentWindow == AllWindows.OPTIONS)
            {
                OpenLevelSelect();
                currentWindow = AllWindows.LEVEL_SELECT;
            }
            else if (currentWindow == AllWindows.STORE)
            {
                OpenLevelSelect();
                currentWindow = AllWindows.LEVEL_SELECT;
            }
            else if (currentWindow == AllWindows.VIPPANEL)
            {
                ShowVipPanel(false);
                currentWindow = AllWindows.OPTIONS;
            }
            else if (currentWindow == AllWindows.UNLOCKPANEL)
            {
                unlockLevel.SetActive(false);
                currentWindow = AllWindows.LEVEL_SELECT;
            }
            else if (currentWindow == AllWindows.LEVEL_SELECT)
            {
                // Leaving from level select clears every TouchKit recognizer first, so the next
                // scene starts without them.
                TouchKit.removeAllGestureRecognizers();
                Application.LoadLevel("ChapterSelection");
            }
        }

    }

    /// <summary>
    /// Hides level select and the store and marks OPTIONS, so Escape returns to level select.
    /// </summary>
    public void OpenOptions()
    {
        FlurryHelper.LogEvent("Open Options");
        levelSelectPanel.SetActive(false);
        storePanel.SetActive(false);
        optionsPanel.SetActive(true);
        
        currentWindow = AllWindows.OPTIONS;
    }

    public void SignInGoogleLevel()
    {
        Debug.Log("Sign in button clicked");
        System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
        param.Add("Tapped in", "Option Menu");
        FlurryHelper.LogEvent("Google Sign In", param);
		GameServicesHelper.authenticate();
		}

    /// <summary>
    /// Also hides the unlock panel, which returns every overlay to the plain grid; the Escape
    /// handling for options and the store relies on this.
    /// </summary>
    public void OpenLevelSelect()
    {
        levelSelectPanel.SetActive(true);
        storePanel.SetActive(false);
        optionsPanel.SetActive(false);
        unlockLevel.SetActive(false);
        currentWindow = AllWindows.LEVEL_SELECT;
    }

    public void OpenStore()
    {
        System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
        param.Add("Tapped in", "Level Select Screen");
        FlurryHelper.LogEvent("View Get More Hint");
        FlurryHelper.LogEvent("Store Accessed");
        levelSelectPanel.SetActive(false);
        storePanel.SetActive(true);
        // The two price labels show the dynamic hint amounts, falling back to 10 and 40 when those
        // amounts are zero.
        if (GameConstants.dynamicHint10 != 0)
        {
            purchaseTextOne.text = GameConstants.dynamicHint10.ToString();
        }
        else
        {
            purchaseTextOne.text = "10";
        }
        if (GameConstants.dynamicHint40 != 0)
        {
            purchaseTextTwo.text = GameConstants.dynamicHint40.ToString();
        }
        else
        {
            purchaseTextTwo.text = "40";
        }
        optionsPanel.SetActive(false);
        currentWindow = AllWindows.STORE;
    }

    /// <summary>
    /// The grid stays visible under the unlock panel, and Escape closes only the panel.
    /// </summary>
    public void OpenUnlockLevel()
    {
        levelSelectPanel.SetActive(true);
        unlockLevel.SetActive(true);
        currentWindow = AllWindows.UNLOCKPANEL;
    }

    public void ShowNotEnoughStars(bool show)
    {
        if (show)
        {
            notEnoughStarsToPlay.SetActive(true);
        }
        else
        {
            notEnoughStarsToPlay.SetActive(false);
        }
    }

    /// <summary>
    /// Advances one page but never past the last pagePos entry, always shows the left arrow, and
    /// hides the right one on the last page. For example, with 6 pages and counter 4, the call sets
    /// counter to 5 and hides the right arrow.
    /// </summary>
    public void NextPage()
    {
        if (counter < pagePos.Length - 1)
            counter++;

        leftButton.gameObject.SetActive(true);

        if (counter >= pagePos.Length - 1)
            rightButton.gameObject.SetActive(false);
        else
            rightButton.gameObject.SetActive(true);

        RefreshDots();
    }

    /// <summary>
    /// Highlights only dots[counter] and resets every other dot; if counter is past the end of
    /// dots, no dot is highlighted.
    /// </summary>
    void RefreshDots()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            if (i == counter)
            {
                dots[i].GetComponent<Image>().sprite = dotHightLight;
            }
            else
            {
                dots[i].GetComponent<Image>().sprite = dotSimple;
            }
        }
    }

    /// <summary>
    /// Mirrors NextPage: stops at 0, always shows the right arrow, and hides the left one on the
    /// first page.
    /// </summary>
    public void PrevPage()
    {
        if (counter > 0)
            counter--;

        rightButton.gameObject.SetActive(true);

        if (counter <= 0)
            leftButton.gameObject.SetActive(false);
        else
            leftButton.gameObject.SetActive(true);

        RefreshDots();
    }

    /// <summary>
    /// Opening sets VIPPANEL, but closing leaves currentWindow unchanged, so Update sets OPTIONS
    /// itself after calling this with false.
    /// </summary>
    public void ShowVipPanel(bool show)
    {
        if (show == true)
        {
            System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
            param.Add("Tapped in", "Option Menu");
            FlurryHelper.LogEvent("Open VIP List", param);
            currentWindow = AllWindows.VIPPANEL;
            vipPanel.SetActive(true);
        }
        else
        {
            vipPanel.SetActive(false);
            FlurryHelper.LogEvent("VIP List - Later");
        }
    }

    /// <summary>
    /// Opens the rating link only when some network is reachable; otherwise it shows an Android
    /// alert.
    /// </summary>
    public void RateUs()
    {
            if ((Application.internetReachability != NetworkReachability.NotReachable))
            {
                System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
                param.Add("Tapped in", "Option Menu");
                FlurryHelper.LogEvent("Rate Us");
                Application.OpenURL(GameConstants.RATE_US);
            }
            else
            {
                EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
            }
    }

    /// <summary>
    /// With a connection, achievements appear at once if the player is already signed in. Otherwise
    /// this sets achievementLogin, starts Social authentication, and shows achievements from the
    /// callback only on success; a failed sign-in does nothing further.
    /// </summary>
    public void ShowAchievements()
    {
        if ((Application.internetReachability != NetworkReachability.NotReachable))
        {
            System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
            param.Add("Tapped in", "Option Menu");
            FlurryHelper.LogEvent("Achievements");
            if (GameServicesHelper.isAuthenticated())
            {
                GameServicesHelper.ShowAchievements();
            }
            else
            {
                achievementLogin = true;
				
				Social.localUser.Authenticate ((bool success) => {
				if(success)
				{
				HandleauthenticationSucceededEvent();
				}
				}); 
            }
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    void HandleauthenticationFailedEvent(string obj)
    {
    }

    /// <summary>
    /// The null default lets the authentication lambda call it without an argument.
    /// </summary>
    void HandleauthenticationSucceededEvent(string obj = null)
    {
        GameServicesHelper.ShowAchievements();
    }

    /// <summary>
    /// Same reachability check and alert as RateUs.
    /// </summary>
    public void MoreGames()
    {
        if ((Application.internetReachability != NetworkReachability.NotReachable))
        {
            Share.MoreGames();
        }
        else
        {
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
        }
    }

    /// <summary>
    /// The feedback buttons are hidden whether or not the player is authenticated.
    /// </summary>
    public void HideFeedbackButtons()
    {
        if (GameServicesHelper.isAuthenticated()==true)
        {
            feedbackButtons.SetActive(false);
        }
        else
        {
            feedbackButtons.SetActive(false);
        }
    }
}
