/*
 * Runs one dress-up level. Awake reads the LevelData entry for the static levelNum, builds six
 * category tabs of item buttons, preloads their sprites into static dictionaries and gives each
 * item a score. The buttons send "category:itemId" strings to ApplyDress, which swaps sprites on
 * the character and re-sums the score into the progress bar; Done turns that total into stars and
 * loads the LevelEnd scene. A small state machine (cState/pState), moved by ChangeState and the
 * panel handlers, decides what the Escape key does and logs the level start once. The hint, store
 * and rate handlers spend or grant hints, start store purchases and switch between the two banner
 * kinds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Game : MonoBehaviour {

    /// <summary>
    /// Indexed by a level's guideChar or hintChar; the chosen name selects the sprite
    /// "UI/description-&lt;name&gt;" shown next to the description or the hint text.
    /// </summary>
    public string[] charNames;

    /// <summary>
    /// Screens that ChangeState and Escape tell apart. DESCRIPTION has value 0, so cState and
    /// pState both hold DESCRIPTION before any call to ChangeState.
    /// </summary>
    private enum GameState : byte {
        DESCRIPTION,
        GAME,
        HINT,
        BUY_HINTS,
        PAYMENT_OPTIONS
    }

    /// <summary>
    /// Index into LevelData.levels, static so it survives scene loads. The code treats 0–29, 30–49
    /// and 50–69 as three seasons and shows level numbers as levelNum+1, levelNum-29 and
    /// levelNum-49, so levelNum 35 appears as Summer Holidays level 6.
    /// </summary>
    public static int levelNum = 0;
    /// <summary>
    /// Every ChangeState call moves cState into pState, so pState lets Escape tell the opening
    /// description apart from a reminder opened during play.
    /// </summary>
    GameState cState;
    GameState pState;

    public Transform[] screens;

    public GameObject pauseScreen;
    public GameObject playScreen;
    public GameObject overlay;

    /// <summary>
    /// Set by Pause and cleared by Resume; Escape tests it before looking at any state.
    /// </summary>
    bool isPaused = false;

    public GameObject itemBtnPrefab;
    public Transform[] itemTabs;
    public Vector3[] itemBtnPos;

    /// <summary>
    /// One item-id-to-sprite dictionary per category, appended in category order by Awake, so
    /// spriteImgs[j] belongs to category j. Entry 1 stays empty because accessory sprites go into
    /// the three acc dictionaries instead.
    /// </summary>
    public static List<Dictionary<string, Sprite>> spriteImgs = new List<Dictionary<string, Sprite>>();
    /// <summary>
    /// Front and back hair sprites keyed by category-0 item id. An item gets hair only if it has
    /// subItems, and back hair only if it has a second one.
    /// </summary>
    public static Dictionary<string, Sprite> hair = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> hairBack = new Dictionary<string, Sprite>();
    /// <summary>
    /// Category-1 layers keyed by item id, taken from subItems 0, 1 and 2 in that order.
    /// </summary>
    public static Dictionary<string, Sprite> accHand = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> accHead = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> accSunglasses = new Dictionary<string, Sprite>();

    /// <summary>
    /// Row j is category j, and column i is the score for the i-th item id the level lists. The
    /// first column sums to 40+30+10+10+5+5 = 100, which is the exact total Done requires for three
    /// stars.
    /// </summary>
    int[,] scoreGrid = new int[,] {{ 40, 35, 30, 25, 20, 0 }, 
                                    { 30, 25, 20, 15, 10, 0 }, 
                                    { 10, 6, 5, 4, 3, 0 }, 
                                    { 10, 6, 5, 4, 3, 0 }, 
                                    { 5, 4, 3, 2, 1, 0 }, 
                                    { 5, 4, 3, 2, 1, 0 }};

    /// <summary>
    /// Per-category map from item id to score, built in Awake in the same order as spriteImgs;
    /// ApplyDress sums it over selDresses.
    /// </summary>
    List<Dictionary<string, int>> dressScores = new List<Dictionary<string, int>>();
    public ProgressBar progressBar;

    public Transform girl;
    /// <summary>
    /// Chosen item id per category, six slots. An empty string means nothing is chosen, and the
    /// score sum skips that slot.
    /// </summary>
    public static string[] selDresses = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    public Transform[] dressSpriteObjs;

    public GameObject descriptionPanel;
    public Text introText, hintText,purchaseTextOne, purchaseTextTwo;
    public GameObject hintsPanel;

    public UnityEngine.UI.Button adFreeButton;
    public RawImage introBG;

    public GameObject[] objectsToHideOnPause;

    /// <summary>
    /// Star result written by Done; static, so the value stays readable after the switch to the
    /// LevelEnd scene.
    /// </summary>
    public static int stars = 2;
    public static bool takenHint = false;

    public int score;

    public AudioClip[] bgmClips;
    public AudioClip[] bgmClipsSummer;
    public AudioClip[] bgmClipsWinter;

    public GameObject storePanel;

    public GameObject[] hintButtons;

    public Image descripGuideChar, hintGuideChar;
    public GameObject innerTop;

    public UnityEngine.UI.Button rateUsButton;
    public GameObject GameArea;
    public GameObject emptyClip;
    public TextMesh hintNumText;

    /// <summary>
    /// True once a hint has been paid for in this level, and ShowHints charges only while it is
    /// false. Restart and LevelSelect reset it; being static, it otherwise survives a reload of the
    /// Game scene.
    /// </summary>
    public static bool numTakenHint = false;
    public GameObject handPiece;

    // Store flag to see if the current level
    // is a replay
    public static bool isReplay = false;

    // To track if the replay is from level end
    public static bool fromLevelEnd = false;

    // To track if the replay is from dress up again btn
    public static bool dressUpAgain = false;

    /// <summary>
    /// Id of the hint pack most recently sent to StoreManager.
    /// </summary>
    string itemToPurchase = string.Empty;

    /// <summary>
    /// Builds the whole level before Start puts the state machine into DESCRIPTION; GameArea stays
    /// hidden until BackToGame.
    /// </summary>
    void Awake()
    {
        GameArea.SetActive(false);
        // The caches are static and keep entries from the previous level, so they are emptied
        // before the Dictionary.Add calls below, which throw on duplicate keys.
        spriteImgs.Clear();
        hair.Clear();
        hairBack.Clear();
        accHand.Clear();
        accHead.Clear();
        accSunglasses.Clear();

        // A fresh array of six empty ids, so no selection carries over from a previous level.
        selDresses = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        score = 0;

        if (GameConstants.isAdFree)
        {
            adFreeButton.gameObject.SetActive(false);
        }

        // Records the last played level in its season's slot; a levelNum outside 0–69 updates none
        // of them.
        if (levelNum >= 0 && levelNum <= 29)
        {
            GameConstants.lastPlayedLevel = levelNum;
        }
        else if (levelNum >= 30 && levelNum <= 49)
        {
            GameConstants.lastPlayedLevelSummer = levelNum;
        }
        else if (levelNum >= 50 && levelNum <= 69)
        {
           GameConstants.lastPlayedLevelWinter = levelNum;
           print("lastPlayedLevelWinter---------------" + levelNum);
        }

        // Six flags, one per category; allocated here only.
        allOutfitsArray = new bool[6];

        // guideChar must be a valid index into charNames, or the lookup throws.
        int index = LevelData.levels[levelNum].guideChar;
        Sprite guide = Resources.Load<Sprite>("UI/description-" + charNames[index]);

        descripGuideChar.sprite = guide;
        progressBar.SetCharacter(index);

        string dsc = LevelData.levels[levelNum].description;
        // '|' marks line breaks in the description: "A|B||C" splits into A, B, C because empty
        // parts are removed, and becomes "A\nB\nC". At least one non-empty part is required, since
        // the last element is read at Length-1.
        string[] descList = dsc.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        dsc = string.Empty;
        for (int i = 0; i < descList.Length - 1; i++)
        {
            dsc += descList[i];
            dsc += '\n';
        }
        dsc += descList[descList.Length - 1];

        introText.text = dsc;

        dsc = LevelData.levels[levelNum].hint;
        // Limits hint lines to 36 characters using WordWrap below.
        dsc = WordWrap(dsc, 36);
        hintText.text = dsc;

        if (GameConstants.gameRated == true)
        {
            rateUsButton.interactable = false;
        }

        // Background files are numbered from 1, so levelNum 0 loads "Backgrounds/bg1".
        Texture2D bg = Resources.Load<Texture2D>("Backgrounds/bg" + (levelNum + 1));
        introBG.texture = bg;
           
        // make items combination
        List<string> itms = new List<string>();
        // The level's item ids in scoring order: position i selects scoreGrid column i, so the
        // first id scores highest in each category. An id of "r", or one the category lacks, is
        // replaced with a random item of that category.
        List<string> keyitms = new List<string>(LevelData.levels[levelNum].itemIds);
        // Slot indexes into itemBtnPos, shuffled for each category so buttons appear in random
        // places while scores still follow keyitms order.
        int[] posKey = new int[] { 0, 1, 2, 3, 4, 5 };

        descriptionPanel.SetActive(true);

        for (int j = 0; j < 6; j++)
        {
            // Shuffle works in place on the result of the previous category's shuffle; each tab
            // still gets its own random order.
            Shuffle(posKey);
            Dictionary<string, Sprite> spriteList = new Dictionary<string, Sprite>();
            Dictionary<string, int> dressScore = new Dictionary<string, int>();
            itms.Clear();
            for (int i = 0; i < keyitms.Count; i++)
            {
                if (keyitms[i] != "r" && ItemData.items[j].ContainsKey(keyitms[i]))
                    itms.Add(keyitms[i]);
                else
                {
                    while (true)
                    {
                        // Integer Random.Range excludes its upper bound, so candidates are "1" to
                        // "85". A candidate is accepted only if it is not already in this tab, not
                        // among the level's own ids and present in category j. The loop draws
                        // again until one passes.
                        int blank = Random.Range(1, 86);
                        if (!itms.Contains(blank.ToString()) && !keyitms.Contains(blank.ToString()) && ItemData.items[j].ContainsKey(blank.ToString()))
                        {
                            itms.Add(blank.ToString());
                            break;
                        }
                    }
                }
            }


            // itms now holds exactly keyitms.Count ids, one per button. keyitms.Count may be at
            // most 6, the length of posKey and the width of scoreGrid.
            for (int i = 0; i < keyitms.Count; i++)
            {
                GameObject itm = (GameObject)Instantiate(itemBtnPrefab, Vector3.zero, Quaternion.identity);
                itm.transform.parent = itemTabs[j];
                itm.transform.localPosition = itemBtnPos[posKey[i]];
                itm.transform.localScale = new Vector3(1, 1, 1);
                Button b = itm.GetComponent<Button>();
                b.target = this.gameObject;
                b.message = "ApplyDress";
                // Parameter handed to ApplyDress; for example "2:17" means category 2, item "17".
                b.parameter = j + ":" + itms[i];

                Sprite tx = Resources.Load<Sprite>(ItemData.items[j][itms[i]].thumbPath);
                itm.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = tx;

                // If the level's first id is missing from this category, every item in it scores
                // scoreGrid[j,0], so category 2 then gives 10 for any choice. Otherwise item i
                // scores scoreGrid[j,i]; in category 0, for example, the second listed item scores
                // 35.
                if (!ItemData.items[j].ContainsKey(keyitms[0]))
                    dressScore.Add(itms[i], scoreGrid[j, 0]);
                else
                    dressScore.Add(itms[i], scoreGrid[j, i]);

                // Category 1 has no single body sprite. The else branch reads subItems 0–2, so
                // every category-1 item needs at least three subItems.
                if (j != 1)
                {
                    tx = Resources.Load<Sprite>(ItemData.items[j][itms[i]].imgPath);
                    spriteList.Add(itms[i], tx);

                    if (j == 0)
                    {
                        if (ItemData.items[j][itms[i]].subItems != null)
                        {
                            tx = Resources.Load<Sprite>(ItemData.items[j][itms[i]].subItems[0].imgPath);
                            hair.Add(itms[i], tx);

                            if (ItemData.items[j][itms[i]].subItems.Count > 1)
                            {
                                tx = Resources.Load<Sprite>(ItemData.items[j][itms[i]].subItems[1].imgPath);
                                hairBack.Add(itms[i], tx);
                            }
                            
                        }
                    }
                }
                else
                {
                    Sprite tx2 = Resources.Load<Sprite>(ItemData.items[j][itms[i]].subItems[0].imgPath);
                    accHand.Add(itms[i], tx2);

                    tx2 = Resources.Load<Sprite>(ItemData.items[j][itms[i]].subItems[1].imgPath);
                    accHead.Add(itms[i], tx2);

                    tx2 = Resources.Load<Sprite>(ItemData.items[j][itms[i]].subItems[2].imgPath);
                    accSunglasses.Add(itms[i], tx2);


                }
            }

            // Added even when empty (category 1), so that list positions match category numbers.
            spriteImgs.Add(spriteList);
            dressScores.Add(dressScore);
        }

        FlurryHelper.LogEvent("Start Screen");
        FlurryHelper.LogEvent("GamePlays");

        // Places the level's star thresholds on the bar and shows the starting score of 0.
        progressBar.PositionStars(LevelData.levels[levelNum].star1Score, LevelData.levels[levelNum].star2Score);
        progressBar.RefreshProgress(score);

        // Thin banner on and the other banner hidden. This pairing repeats wherever play resumes,
        // and BuyHints reverses it.
        AdManager._instance.ShowThinBanner();
        MoPubAndroid.showBanner(false);
    }

    /// <summary>
    /// Swaps each position with a random index from 0 to Length-1, possibly itself, changing the
    /// caller's array in place.
    /// </summary>
    void Shuffle(int[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            int ind = Random.Range(0, arr.Length);
            int tmp = arr[i];
            arr[i] = arr[ind];
            arr[ind] = tmp;
        }
    }

    /// <summary>
    /// Starts a new line when the next word would push the current line past limit; each word keeps
    /// a trailing space. With limit 4, "a bb ccc" gives "a bb " then "ccc ". A first word longer
    /// than limit produces an empty first line, because the empty line is flushed before that word
    /// is added. Words are never split.
    /// </summary>
    string WordWrap(string sentence, int limit = 10)
    {
        string[] words = sentence.Split(' ');
        System.Text.StringBuilder newSentence = new System.Text.StringBuilder();
        string line = string.Empty;
        foreach (string word in words)
        {
            if ((line + word).Length > limit)
            {
                newSentence.AppendLine(line);
                line = string.Empty;
            }

            line += string.Format("{0} ", word);
        }
        if (line.Length > 0)
            newSentence.AppendLine(line);
        // At least one line is always appended, because Split returns one element even for an
        // empty string, so this index is valid. Only the final '\n' is removed.
        if (newSentence[newSentence.Length - 1] == '\n')
            newSentence.Remove(newSentence.Length - 1, 1);
        return newSentence.ToString();
    }

    void Start()
    {
        // Leaves cState and pState both DESCRIPTION, the combination that ChangeState and Escape
        // read as the opening description.
        ChangeState(GameState.DESCRIPTION);
    }

    /// <summary>
    /// Closes the store and restores the thin banner. Unlike CloseBuyHint, it leaves the state and
    /// GameArea unchanged.
    /// </summary>
    public void hideBuyHints()
    {
        AdManager._instance.ShowThinBanner();
        MoPubAndroid.showBanner(false);
        storePanel.SetActive(false);
        emptyClip.SetActive(false);
    }

    /// <summary>
    /// Only a switch to GAME made while both cState and pState are DESCRIPTION logs the level start
    /// and starts music, which is the first BackToGame after Start. A later reminder (GAME, then
    /// DESCRIPTION, then GAME) leaves pState as GAME, so neither runs again.
    /// </summary>
    void ChangeState(GameState s)
    {
        if (pState == cState && pState == GameState.DESCRIPTION && s == GameState.GAME)
        {
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();

            // Check if the last state was of
            // result screen and the level being
            // player is a replay
            if (isReplay)
            {
                print("isReplay----" + isReplay);
                // Replay-source flags are read and cleared here. When neither flag is set, the
                // replay is logged as coming from the pause screen.
                if (fromLevelEnd)
                {
                    flurryParams.Add("Tapped in", "End Screen");
                    fromLevelEnd = false;
                }
                else if(dressUpAgain)
                {
                    flurryParams.Add("Tapped in", "Dress Up Again");
                    dressUpAgain = false;
                }
                else
                {
                    flurryParams.Add("Tapped in", "Pause Screen");
                }

                // A replay outside 0–69 logs nothing, though isReplay is still cleared below.
                if (levelNum >= 0 && levelNum <= 29)
                {
                    FlurryHelper.LogEvent("End of School Year - Replay Level " + (levelNum + 1), flurryParams);

                }
                else if (levelNum >= 30 && levelNum <= 49)
                {
                    FlurryHelper.LogEvent("Summer Holidays - Replay Level " + (levelNum-29), flurryParams);

                }
                else if (levelNum >= 50 && levelNum <= 69)
                {
                    FlurryHelper.LogEvent("Winter Camp - Replay Level " + (levelNum - 49), flurryParams);
                    print("Winter Camp - Replay Level " + (levelNum - 49));
                }

                // Set the flag to false
                isReplay = false;
            }
            else if ( levelNum >= 0 && levelNum <=29)
            {
                FlurryHelper.LogEvent("End of School Year - Start Level " + (levelNum+ 1));
                Debug.Log("End of School Year - Start Level " + (levelNum + 1));

            }
            else if (levelNum >= 30 && levelNum <= 49)
            {
                FlurryHelper.LogEvent("Summer Holidays - Start Level " + (levelNum - 29));
                Debug.Log("Summer Holidays - Start Level " + (levelNum - 29));
            
            }
            else if (levelNum >= 50 && levelNum <= 69)
            {
                FlurryHelper.LogEvent("Winter Camp - Start Level " + (levelNum - 49));
                Debug.Log("Winter Camp - Start Level " + (levelNum - 49));

            }

            if (levelNum >= 0 && levelNum <= 29)
            {
                // levelNum % 2 alternates the season's first two clips: even levels play clip 0
                // and odd levels play clip 1.
                AudioManager.PlayBGM(bgmClips[levelNum % 2]);
            }
            else if (levelNum >= 30 && levelNum <= 49)
            {
                AudioManager.PlayBGM(bgmClipsSummer[levelNum % 2]);
            }
            else if (levelNum >= 50 && levelNum <= 69)
            {
                AudioManager.PlayBGM(bgmClipsWinter[levelNum % 2]);
            }
        }

        // The shift happens on every call, including calls to the same state, so repeating a state
        // overwrites pState.
        pState = cState;
        cState = s;
    }

    void Update()
    {
        // Back key order: resume a pause first, then act on cState. The hintsPanel test catches
        // the panel opened by a first-time hint, which leaves cState at GAME.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("hint panel on back---" + hintsPanel.activeSelf);
            Debug.Log("CcccccccccState---" + cState);

            if (isPaused == true)
                Resume();
            else if (cState == GameState.DESCRIPTION)
            {
                // DESCRIPTION reached from DESCRIPTION is the opening screen, so Back leaves the
                // level. Coming from any other state it is a reminder, so Back returns to play.
                if (pState == GameState.DESCRIPTION)
                    LevelSelect();
                else
                    BackToGame();
            }
            else if (cState == GameState.HINT)
                BackToGame();
            else if (cState == GameState.PAYMENT_OPTIONS)
                ChangeState(GameState.BUY_HINTS);			//Show BUY_HINTS screen again
            else if (cState == GameState.BUY_HINTS)
                CloseBuyHint();
            else if (hintsPanel.activeSelf == true)
                HideHintsPanel();
            else
                Pause();
        }
    }
    void OnApplicationFocus(bool focusStatus)
    {
        // Any focus change, gained or lost, hides emptyClip.
        emptyClip.SetActive(false);
    }

    void OnGUI()
    {
    }

    void Done()
    {
        // Logs the shared event plus a per-season variant chosen by levelNum.
        FlurryHelper.LogEvent("Show Results - Not Tapped");

        if ((levelNum >= 0) && (levelNum <= 29))
        {
            FlurryHelper.LogEvent("End of School Year - Show Results - Not Tapped");
        }
        else if ((levelNum >= 30) && (levelNum <= 49))
        {
            FlurryHelper.LogEvent(" Summer Holidays -Show Results - Not Tapped");
        }
        else if ((levelNum >= 50) && (levelNum <= 69))
        {
            FlurryHelper.LogEvent("Winter Camp - Show Results - Not Tapped");

        }

        print("LEVEL NUM HERE SET--" + levelNum);

        // Only exactly 100 earns three stars. Otherwise, with star1Score 40 and star2Score 70, a
        // score of 75 gives 2, 50 gives 1 and 30 gives 0.
        if (score == 100)
            stars = 3;
        else if (score >= LevelData.levels[levelNum].star2Score)
            stars = 2;
        else if (score >= LevelData.levels[levelNum].star1Score)
            stars = 1;
        else
            stars = 0;

        // Thin banner hidden before leaving for LevelEnd.
        AdManager._instance.HideThinBanner();

		Application.LoadLevel("LevelEnd");
    }

    public void ShowDescription()
    {
        // Entering DESCRIPTION from GAME sets pState to GAME, so Escape or BackToGame later
        // returns to play instead of leaving the level.
        ChangeState(GameState.DESCRIPTION);
        descriptionPanel.SetActive(true);
        GameArea.SetActive (false);
        Dictionary<string,string> flurryParams = new Dictionary<string, string>();

        if ( levelNum >= 0 && levelNum <=29)
        {
            flurryParams.Add("Level", (levelNum+1).ToString());

            FlurryHelper.LogEvent("Reminder", flurryParams);
            FlurryHelper.LogEvent("End of School Year - Reminder", flurryParams);

        }
        else if (levelNum >= 30 && levelNum <= 49)
        {
            flurryParams.Add("Level", (levelNum - 29).ToString());
            FlurryHelper.LogEvent("Reminder", flurryParams);
            FlurryHelper.LogEvent("Summer Holidays - Reminder", flurryParams);
        }
        else if (levelNum >= 50 && levelNum <= 69)
        {
            flurryParams.Add("Level", (levelNum - 49).ToString());
            FlurryHelper.LogEvent("Reminder", flurryParams);
            FlurryHelper.LogEvent("Winter Camp - Reminder", flurryParams);

        }

    }

    /// <summary>
    /// Hides the description and hint panels, shows the play area and enters GAME. The first call
    /// after Start also triggers the start logging and music in ChangeState.
    /// </summary>
    public void BackToGame()
    {
        descriptionPanel.SetActive(false);
        GameArea.SetActive (true);
        hintsPanel.SetActive(false);
        emptyClip.SetActive(false);
        AdManager._instance.ShowThinBanner();
        ChangeState(GameState.GAME);
    }

    public void Pause()
    {
        Debug.Log("Pause active true");
        // Swaps the play screen for the pause screen and disables every object in
        // objectsToHideOnPause.
        pauseScreen.SetActive(true);
        playScreen.SetActive(false);
        for(int i=0; i< objectsToHideOnPause.Length; i++)
        {
            objectsToHideOnPause[i].SetActive(false);
        }
        isPaused = true;
    }

    public void Resume()
    {
        Debug.Log("Resume set active true");
        pauseScreen.SetActive(false);
        emptyClip.SetActive(false);
        playScreen.SetActive(true);
        // Re-enables every listed object, even one that was inactive before Pause.
        for (int i = 0; i < objectsToHideOnPause.Length; i++)
        {
            objectsToHideOnPause[i].SetActive(true);
        }
        isPaused = false;

    }

    public void Restart()
    {
        // Reloads the Game scene. The static flags set after this call survive the reload, so the
        // new Game logs a replay and charges the next hint again.
        AudioManager.StopBGM();
        Application.LoadLevel("Game");
        numTakenHint = false;
        isReplay = true;
    }

    public void LevelSelect()
    {
        // A levelNum outside 0–69 loads no scene and only clears numTakenHint.
        numTakenHint = false;
        if (levelNum >= 0 && levelNum <= 29)
            Application.LoadLevel("LevelSelection");
        else if (levelNum >= 30 && levelNum <= 49)
            Application.LoadLevel("LevelSelectionSummer");
        else if (levelNum >= 50 && levelNum <= 69)
            Application.LoadLevel("LevelSelectionWinter");
    }

    public void HideHintsPanel()
    {
        // Closes the hint panel and returns to GAME with the thin banner restored.
        hintsPanel.SetActive(false);
        emptyClip.SetActive(false); 
        AdManager._instance.ShowThinBanner();
        MoPubAndroid.showBanner(false);
        ChangeState(GameState.GAME);
    }


    void ApplyDress(string val)
    {
        // val is "category:itemId" from an item button. The category must be 0–5 and the item one
        // loaded in Awake, or the lookups below throw.
        string[] valParam = val.Split(':');
        int mod = int.Parse(valParam[0]);
        string itm = valParam[1];

        selDresses[mod] = itm;
        // The hand piece is hidden for winter levels 50–56, 59–66, 68 and 69, and shown for every
        // other level.
        if (levelNum == 50 || levelNum == 51 || levelNum == 52 || levelNum == 53 || levelNum == 54 || levelNum == 55 || levelNum == 56 || levelNum == 59 || levelNum == 60 || levelNum == 61 || levelNum == 62 || levelNum == 63 || levelNum == 64 || levelNum == 65 || levelNum == 66 || levelNum == 68 || levelNum == 69)
        {
            handPiece.SetActive(false);
        }
        else
        {
            handPiece.SetActive(true);
        }
        print("ITEM NAME--" + itm);

        if (mod != 1)
        {
            ItemData itmVal = ItemData.items[mod][itm];
            dressSpriteObjs[mod].localPosition = itmVal.position;

            // The sprite comes from the Awake cache, not a fresh Resources.Load.
            dressSpriteObjs[mod].GetComponent<SpriteRenderer>().sprite = spriteImgs[mod][itm];
            if (mod == 0)
            {
                // Choosing a category-0 item always hides innerTop. Hair changes only when the
                // item has hair sprites, and an item with a single subItem clears the back hair.
                innerTop.SetActive(false);
                if (hair.ContainsKey(itm))
                {
                    Transform hr = girl.FindChild("Hair");
                    hr.GetComponent<SpriteRenderer>().sprite =hair[itm];
                    hr.localPosition = itmVal.subItems[0].position;

                    if (itmVal.subItems.Count > 1)
                    {
                        hr = girl.FindChild("HairBack");
                        hr.GetComponent<SpriteRenderer>().sprite = hairBack[itm];
                        hr.localPosition = itmVal.subItems[1].position;
                    }
                    else
                    {
                        hr = girl.FindChild("HairBack");
                        hr.GetComponent<SpriteRenderer>().sprite = null;
                       
                    }
                }
            }
        }
        else
        {
            // Accessories replace all three layers together, each placed at the position of its
            // own subItem.
            ItemData itmVal = ItemData.items[mod][itm];
            Transform hnd = girl.Find("Accessories/Hand");
            Transform hd = girl.Find("Accessories/Head");
            Transform gls = girl.Find("Accessories/Sunglasses");
            
            hnd.GetComponent<SpriteRenderer>().sprite = accHand[itm];
            hnd.localPosition = itmVal.subItems[0].position;

            hd.GetComponent<SpriteRenderer>().sprite = accHead[itm];
            hd.localPosition = itmVal.subItems[1].position;


            gls.GetComponent<SpriteRenderer>().sprite = accSunglasses[itm];
            gls.localPosition = itmVal.subItems[2].position;


        }

        // Score is rebuilt from all six choices, so picking a new item in a category replaces that
        // category's points instead of adding to them. For example, a category-0 second item (35)
        // plus a category-1 first item (30) gives 65.
        score = 0;
        for (int i = 0; i < 6; i++)
        {
            if (selDresses[i] != string.Empty)
                score += dressScores[i][selDresses[i]];
        }

        progressBar.RefreshProgress(score);
    }

    void BuyHints()
    {
        // Reverses the usual banner pairing while the store is open.
        AdManager._instance.HideThinBanner();
        MoPubAndroid.showBanner(true);

        Dictionary<string,string> flurryParams = new Dictionary<string, string>();
        flurryParams.Add("Level",(levelNum +1).ToString());
        FlurryHelper.LogEvent("View Get More Hint");
        ChangeState(GameState.BUY_HINTS);
        // Opens the store over the game with emptyClip active and shows both pack sizes.
        storePanel.SetActive(true);
        emptyClip.SetActive(true);
        // A pack size of 0 falls back to its fixed label, 10 or 40.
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
        Debug.Log("Show hints called");
    }

    /// <summary>
    /// Buy10s the hints.
    /// </summary> 
    public void Buy10Hints()
    {
        // Logs the request before checking the network. The store result arrives later in
        // OnHintPurchaseDone.
        Dictionary<string,string> flurryParams = new Dictionary<string, string>();
        flurryParams.Add("GamePlay",PlayerPrefs.GetInt("GamePlay").ToString());
        flurryParams.Add("User ID",SystemInfo.deviceUniqueIdentifier);
        flurryParams.Add("No of Hints",GameConstants.dynamicHint10.ToString());
        flurryParams.Add("Price of Pack",GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Get Hint Pack 1", flurryParams);
        // With no connection, only an alert is shown and no purchase starts.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            itemToPurchase = GameConstants.HINT_PACK_10;
            Debug.Log("Buy 10 hints clicked");
        
            StoreManager.MakePurchase(GameConstants.HINT_PACK_10, OnHintPurchaseDone);
        }
        else
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
    }


    /// <summary>
    /// Buy40s the hints.
    /// </summary>
    public void Buy40Hints()
    {
        // Same flow as Buy10Hints for the larger pack, with On40HintPurchaseDone as the callback.
        Dictionary<string,string> flurryParams = new Dictionary<string, string>();
        flurryParams.Add("GamePlay",PlayerPrefs.GetInt("GamePlay").ToString());
        flurryParams.Add("User ID",SystemInfo.deviceUniqueIdentifier);
        flurryParams.Add("No of Hints",GameConstants.dynamicHint40.ToString());
        flurryParams.Add("Price of Pack",GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Get Hint Pack 2", flurryParams);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            itemToPurchase = GameConstants.HINT_PACK_40;
            Debug.Log("Buy 40 hints clicked");
            StoreManager.MakePurchase(GameConstants.HINT_PACK_40, On40HintPurchaseDone);
        }
        else
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
    }

    public void BuyAdFree()
    {
        // Unlike the hint packs, this logs only when a connection is available.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();
            flurryParams.Add("GamePlay",PlayerPrefs.GetInt("GamePlay").ToString());
            flurryParams.Add("User ID",SystemInfo.deviceUniqueIdentifier);
            FlurryHelper.LogEvent("Get No Ads",flurryParams );
            StoreManager.MakePurchase(GameConstants.REMOVE_ADS, OnPurchaseDoneAdFree);
        }
        else
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
    }

    void PaymentOptionClose()
    {
        // Returns to GAME without touching any panel.
        ChangeState(GameState.GAME);
    }

	void BuyWithMobile()
	{
			
	}

    /// <summary>
    /// Full close of the store, used by Escape in BUY_HINTS and after a successful purchase. It
    /// also shows GameArea again and enters GAME.
    /// </summary>
    private void CloseBuyHint()
    {
        AdManager._instance.ShowThinBanner();
        MoPubAndroid.showBanner(false);
        storePanel.SetActive(false);
        emptyClip.SetActive(false);
        GameArea.SetActive(true);
        ChangeState(GameState.GAME);
    }

    public void ShowHints()
    {
        // hintChar picks the guide picture for the hint panel, separately from the description's
        // guideChar.
        int index = LevelData.levels[levelNum].hintChar;
        print(index);
        Sprite guide = Resources.Load<Sprite>("UI/description-" + charNames[index]);
        
        hintGuideChar.sprite = guide;

        // The first view in a level costs one hint, sets that level's flag (levels 0–29 only) and
        // opens the panel while cState stays GAME. Later views are free and switch to HINT.
        if (numTakenHint == false)
        {
            if (levelNum == 0)
            {
                GameConstants.level1 = true;
            }
            if (levelNum == 1)
            {
                GameConstants.level2 = true;
            }
            if (levelNum == 2)
            {
                GameConstants.level3 = true;
            }
            if (levelNum == 3)
            {
                GameConstants.level4 = true;
            }
            if (levelNum == 4)
            {
                GameConstants.level5 = true;
            }
            if (levelNum == 5)
            {
                GameConstants.level6 = true;
            }
            if (levelNum == 6)
            {
                GameConstants.level7 = true;
            }
            if (levelNum == 7)
            {
                GameConstants.level8 = true;
            }
            if (levelNum == 8)
            {
                GameConstants.level9 = true;
            }
            if (levelNum == 9)
            {
                GameConstants.level10 = true;
            }
            if (levelNum == 10)
            {
                GameConstants.level11 = true;
            }
            if (levelNum == 11)
            {
                GameConstants.level12 = true;
            }
            if (levelNum == 12)
            {
                GameConstants.level13 = true;
            }
            if (levelNum == 13)
            {
                GameConstants.level14 = true;
            }
            if (levelNum == 14)
            {
                GameConstants.level15 = true;
            }
            if (levelNum == 15)
            {
                GameConstants.level16 = true;
            }
            if (levelNum == 16)
            {
                GameConstants.level17 = true;
            }
            if (levelNum == 17)
            {
                GameConstants.level18 = true;
            }
            if (levelNum == 18)
            {
                GameConstants.level19 = true;
            }
            if (levelNum == 19)
            {
                GameConstants.level20 = true;
            }
            if (levelNum == 20)
            {
                GameConstants.level21 = true;
            }
            if (levelNum == 21)
            {
                GameConstants.level22 = true;
            }
            if (levelNum == 22)
            {
                GameConstants.level23 = true;
            }
            if (levelNum == 23)
            {
                GameConstants.level24 = true;
            }
            if (levelNum == 24)
            {
                GameConstants.level25 = true;
            }
            if (levelNum == 25)
            {
                GameConstants.level26 = true;
            }
            if (levelNum == 26)
            {
                GameConstants.level27 = true;
            }
            if (levelNum == 27)
            {
                GameConstants.level28 = true;
            }
            if (levelNum == 28)
            {
                GameConstants.level29 = true;
            }
            if (levelNum == 29)
            {
                GameConstants.level30 = true;
            }

            Dictionary<string, string> flurryParams = new Dictionary<string, string>();
            FlurryHelper.LogEvent("Use Hint", flurryParams);

            if (levelNum >= 0 && levelNum <= 29)
            {
                flurryParams.Add("Level", (levelNum + 1).ToString());
                FlurryHelper.LogEvent("End of School Year - Use Hint", flurryParams);
            }
            else if (levelNum >= 30 && levelNum <= 49)
            {
                flurryParams.Add("Level", (levelNum - 29).ToString());
                FlurryHelper.LogEvent("Summer Holidays - Use Hint", flurryParams);
            }
            else if (levelNum >= 50 && levelNum <= 69)
            {
                flurryParams.Add("Level", (levelNum - 49).ToString());
                FlurryHelper.LogEvent("Winter Camp - Use Hint", flurryParams);
            }

            // Decremented before numTakenHint is set, so closing and reopening the panel in this
            // level costs nothing more.
            SaveData.HintCount--;
            print("ShowHints");
            numTakenHint = true;
            GameConstants.numberOfGamesWOUsingHint = 0;
            hintsPanel.SetActive(true);
            emptyClip.SetActive(true);
            // Notifies the hints button by SendMessage; an object must exist at that scene path or
            // Find returns nothing to send to.
            GameObject.Find("GameArea/GameUI/BtnHints").SendMessage("HintSeen");
            // Exhaustion is logged when the count falls to 0 or below after this use.
            if (SaveData.HintCount <= 0)
            {
                Dictionary<string, string> exhaustParams = new Dictionary<string, string>();
                exhaustParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
                exhaustParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
                FlurryHelper.LogEvent("Hint exhaust", exhaustParams);

                if (levelNum >= 0 && levelNum <= 29)
                {
                    FlurryHelper.LogEvent("End of School Year - Hint exhaust", exhaustParams);
                }
                else if (levelNum >= 30 && levelNum <= 49)
                {
                    FlurryHelper.LogEvent("Summer Holidays - Hint exhaust", exhaustParams);
                }
                else if (levelNum >= 50 && levelNum <= 69)
                {
                    FlurryHelper.LogEvent("Winter Camp - Hint exhaust", exhaustParams);
                }
            }
            // For inspiration seeker achievement

            GameConstants.hintAchievementCounter = PlayerPrefs.GetInt("seeker", 0);
            // The counter is persisted under "seeker" across sessions, and the achievement unlocks
            // from the tenth paid hint onward.
            GameConstants.hintAchievementCounter++;
            PlayerPrefs.SetInt("seeker", GameConstants.hintAchievementCounter);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("seeker", GameConstants.hintAchievementCounter) >= 10)
            {
                GameServicesHelper.UnlockAchievement(GameConstants.Inspiration_Seeker);
            }

        }
        else
        {
            Dictionary<string, string> flurryParams = new Dictionary<string, string>();
           
            
            if (levelNum >= 0 && levelNum <= 29)
            {
                flurryParams.Add("Level", (levelNum + 1).ToString());
                FlurryHelper.LogEvent("View Used Hint", flurryParams);
                FlurryHelper.LogEvent("End of School Year - View Used Hint", flurryParams);
            }
            else if (levelNum >= 30 && levelNum <= 49)
            {
                flurryParams.Add("Level", (levelNum - 29).ToString());
                FlurryHelper.LogEvent("View Used Hint", flurryParams);
                FlurryHelper.LogEvent("Summer Holidays - View Used Hint", flurryParams);
            }
            else if (levelNum >= 50 && levelNum <= 69)
            {
                flurryParams.Add("Level", (levelNum - 49).ToString());
                FlurryHelper.LogEvent("View Used Hint", flurryParams);
                FlurryHelper.LogEvent("Winter Camp - View Used Hint", flurryParams);
            }
            hintsPanel.SetActive(true);
            emptyClip.SetActive(true);
            ChangeState(GameState.HINT);
        }
        

    }

    /// <summary>
    /// Waits two frames, then closes the store (ChangeState runs twice, so both states end as
    /// GAME), refreshes the hint count shown, and stores and applies the ad-free setting, hiding
    /// the banners and the ad-free button.
    /// </summary>
    IEnumerator AfterPurchaseDone()
    {
        yield return null;

        yield return null;

        Debug.Log(SaveData.HintCount);

        ChangeState(GameState.GAME);
        CloseBuyHint();
        
        PlayerPrefs.SetInt("AdFree", 1);
        PlayerPrefs.Save();

        hintNumText.text = SaveData.HintCount.ToString();
        GameObject.Find("BtnHints").GetComponent<HintBtn>().RefreshHints();
        AdManager._instance.HideThinBanner();
        MoPubAndroid.showBanner(false);
        adFreeButton.gameObject.SetActive(false);
        GameConstants.isAdFree = true;
        OpenStore(false);
    }

    private void OnPurchaseDoneAdFree(bool success)
    {
        // Only a successful purchase starts the follow-up; a failed one is just logged.
        Debug.Log("success here in purchase done--" + success);
        if (success)
        {
            StartCoroutine(AfterPurchaseDone());
        }
    }
	
	/// <summary>
	/// Real implementation of Purchase callback.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
    private void OnHintPurchaseDone(bool success)
    {

        // The buy event is logged whether or not the purchase succeeded.
        Debug.Log("success here i nOnHintPurchaseDone--" + success);

        Dictionary<string,string> flurryParams = new Dictionary<string, string>();

        flurryParams.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
        flurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        flurryParams.Add("No of Hints", GameConstants.dynamicHint10.ToString());
        flurryParams.Add("Price of Pack", GameConstants.costOf10Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 1", flurryParams);

        if (success)
        {
            StartCoroutine(AfterPurchaseDone());
        }
    }
	
	private void On40HintPurchaseDone(bool success)
	{
        // Same as OnHintPurchaseDone but reports the 40-pack size and price.
        Debug.Log("success here i nOn40HintPurchaseDone--" + success);

        Dictionary<string, string> flurryParams = new Dictionary<string, string>();

        flurryParams.Add("GamePlay",PlayerPrefs.GetInt("GamePlay").ToString());
        flurryParams.Add("User ID", SystemInfo.deviceUniqueIdentifier);
        flurryParams.Add("No of Hints", GameConstants.dynamicHint40.ToString());
        flurryParams.Add("Price of Pack", GameConstants.costOf40Hints);
        FlurryHelper.LogEvent("Buy Hint Pack 2", flurryParams);

		if (success)
		{
            StartCoroutine(AfterPurchaseDone());
		}
	}

    /// <summary>
    /// Allocated in Awake with six entries.
    /// </summary>
    private bool[] allOutfitsArray;

    #region Store

    public void OpenStore(bool show)
    {
        // Logged on both open and close. Closing also restores the thin banner and hides
        // emptyClip.
        FlurryHelper.LogEvent("Store Accessed");
        if (show)
        {
            storePanel.SetActive(true);
        }
        else
        {
            AdManager._instance.ShowThinBanner();
            MoPubAndroid.showBanner(false);
            storePanel.SetActive(false);
            emptyClip.SetActive(false);
        }
    }



    #endregion


    public void RateUs()
    {

        // Offline, only an alert is shown.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FlurryHelper.LogEvent("Rate us - Free 3 Hint");

            // The reward is granted once: gameRated blocks further grants, and "rated" is saved so
            // the choice persists.
            if (GameConstants.gameRated == false)
            {
                GameConstants.gameRated = true;

                // The level-select rate button is disabled only if it exists.
                if (LevelSelectNew.level.rateUsButton != null)
                {
                    LevelSelectNew.level.rateUsButton.interactable = false;
                }

                //Update the state of rate to "Rated - Yes " in player prefs 
                PlayerPrefs.SetInt("rated", 1);
                PlayerPrefs.Save();
                // Grants three free hints before opening the store page.
                SaveData.HintCount = SaveData.HintCount + 3;

                Application.OpenURL("market://details?id=com.example.dressupgame");

                // The hint count text is refreshed before and after HintBtn.RefreshHints, then the
                // store panel closes.
                hintNumText.text = SaveData.HintCount.ToString();
                GameObject.Find("BtnHints").GetComponent<HintBtn>().RefreshHints();
                hintNumText.text = SaveData.HintCount.ToString();
                OpenStore(false);
            }
        }

        else
            EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");

    }


}
