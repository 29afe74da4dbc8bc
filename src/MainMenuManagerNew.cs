/*
 * Drives the game's main menu: it switches between the menu panels, lets the player browse and buy
 * helicopters, pick an episode, level and difficulty, and start a mission. Start reads saved
 * progress from PlayerPrefs and the helicopter table in CSVReading, then sets up lock overlays,
 * swipe buttons and which panels are visible. After that, almost every UI button calls OnBtnClick
 * with a numeric string. Small codes run fixed switch cases, while the ranges 500–532, 600–799 and
 * 800–900 select an episode page, a level and a shop helicopter. BackBtnClick picks the screen to
 * return to by checking which panels are active, and the static fields carry the chosen level,
 * helicopter, reward and difficulty into the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// Scene component for the menu. Most panels and texts are assigned in the Inspector, and the code
/// reaches many children by fixed sibling index, so reordering the hierarchy changes what gets
/// toggled.
/// </summary>
public class MainMenuManagerNew : MonoBehaviour {

    /// <summary>
    /// Index 0 is the sprite for the selected tab or difficulty button, and index 1 is the sprite
    /// for the others; the currency tabs and difficulty buttons both follow this rule.
    /// </summary>
    public Sprite[] ButtonClick;
    /// <summary>
    /// Only indices 2 and 3 are read: 3 colours the selected level button and 2 colours every other
    /// unlocked level button.
    /// </summary>
    public Color[] ButtonHighlightColor;
    [Header("Game Objects")]
    public GameObject MainMenuPanel;
    public GameObject EpisodesActPanel, EpisodesPanel, QuitPanel, UpperbarPnl, CentreBarMainMenuPnl, LoadingPanel, SpecialMissionsPanel,
      CompetitionModePanel, CurrencyShopPanel, INAPP_PANEl, Main_UPer_Bar, Main_Bottom_Bar, MainMiddlePanel, Shop_Bar, TutorialMessageBox, NotEnoughCashPanel,
      TrialBtnObj, StartMissionBtnObj, HeliCopterParent, EnvironmentParent;
       
    public Button EpisodeActNextPageBtn, EpisodeActPrevPageBtn, HeliNextBtn, HeliPrevBtn, BuyHeliBtn, difficultyEasyBtn,
        difficultyNormalBtn, difficultyhardBtn, WatchVideoForDollorsBtn;
    public Text TotalDiamondsMainMenuTxt, TotalDollorsMainMenuTxt, TotalGoldMainMenuTxt, HeliLVTxt, HeliNameTxt, HeliHPTxt, HleiTopSpeedTxt, HeliTurnRateTxt,
        TotalDollorsUpperbarTxt, TotalGoldInUpperBarTxt, EpisodeActTitleTxt, EpisodesTitleTxt, MissionDescriptionTxt, MissionObjectivesTxt, missionRewardsTxt, HeliPriceTxt, InfoTextForDeveloper;
    /// <summary>
    /// Zero-based index into EpisodesActPages for the act page shown in the chapter panel; only the
    /// act page paging buttons change it.
    /// </summary>
    int EpisodeActPageIndex;
    [HideInInspector]
    public static int SelectedLevel,currentSelectedheli,RewardedIndex;
    public GameObject[] AllHelis;
    /// <summary>
    /// Act pages; each one holds the buttons that open episodes.
    /// </summary>
    public GameObject[] EpisodesActPages;
    /// <summary>
    /// One page per episode. Each child is a level button, and that button's child 1 is its lock
    /// overlay. Levels are numbered across all pages in order, starting at 1.
    /// </summary>
    public GameObject[] EpisodesPages;
    /// <summary>
    /// Episode buttons. Child 1 is a lock overlay and child 2 is a marker shown for episodes before
    /// the last unlocked one.
    /// </summary>
    public GameObject[] EpisodesActAllBtns;

    public HeliProperties[] heliProperties;
    public MissionDetails[] missionDetails;
    /// <summary>
    /// TotalUnlockedHeli and TotalLockedHeli are counted once in Start from the isLocked column; a
    /// purchase changes them only after the scene reloads and Start runs again.
    /// </summary>
    int TotalUnlockedHeli;
    int TotalLockedHeli;
    /// <summary>
    /// Last level button code (600–799) that was clicked. The difficulty buttons replay it through
    /// OnBtnClick so the reward is recalculated.
    /// </summary>
    int temp_current_level;
    int TempLevelsCounting;
    /// <summary>
    /// Zero-based index of the last episode page that contains an unlocked level. It decides which
    /// episode buttons can be clicked.
    /// </summary>
    int UnlockedEpisodeNumber;
    /// <summary>
    /// Search position for GettingActiveChild. It is kept between calls, so each search starts
    /// where the last one stopped.
    /// </summary>
    int tempActiveChildnumberForheli = 0;
    /// <summary>
    /// Highest unlocked level number, mirrored from the "unlockLevels" pref; the value is at least
    /// 1 after Start.
    /// </summary>
    int unlocklevels;
    string LockString;
    public int difficultyValue, SelectedHeli; //  Difficulty value is (1 = Easy, 2 = Normal, 3 = Hard)
    public int tempLevelReward;
    [HideInInspector]
    public static int LevelReward = 600;   // this variable value is automatically will change after selecting the mission level
    [HideInInspector]
    public static float LevelDifficulty = 1f;

    public GameObject LockedHeliBtnsParent;
    bool ShouldReloadTheScene;
    bool amountBool;
    bool TempHeliSerialBool;
    CSVReading heliDataBase;
    /// <summary>
    /// The Temp unlocked number is used while swipping in chnage heli in main menu, so that value will be saved temporary in game scene
    /// and also there may be possibility of having more than three helis. that is why tempunlockednumber its there
    /// </summary>
    int TempUnlockedNumber;
    /// <summary>
    /// Helicopter index chosen in the shop list (button code minus 800); the buy and trial cases
    /// act on it.
    /// </summary>
    int TempLockedNumber;
    int LoadHeliSerialNumber;
    /// <summary>
    /// Counts the level buttons on every pass over EpisodesPages. It is added to but not reset.
    /// </summary>
    int TotalLevels;
    Texture aim;
    TextAsset HeliData;
    public GameObject ContentImgSize;

    private SoundManager soundManager;


    // Use this for initialization
    public static MainMenuManagerNew Instance;
    /// <summary>
    /// Runs the menu setup in a fixed order: first the tutorial check and the save defaults, then
    /// the helicopter lock counts, then the level and episode locks, and last the initial panel
    /// states and swipe buttons, which depend on those counts.
    /// </summary>
    void Start () {

        // Resets the time scale in case the previous scene left the game paused.
        Time.timeScale = 1;
        // Screen.sleepTimeout is in seconds, so the device may sleep after 30 seconds without
        // input.
        Screen.sleepTimeout = 30;
        Instance = this;
        TempHeliSerialBool = true;
        // A missing "tutorial" key reads as 0, so a first launch goes to the tutorial. LoadScene
        // takes effect on the next frame, which means the rest of Start still runs first.
        if (PlayerPrefs.GetInt("tutorial") == 0) {
            GoToTutorialScene(0);            
        }

        // The 100000 starting balance is written only when the key has never been saved.
        if (!PlayerPrefs.HasKey("dollor"))
        {
            PlayerPrefs.SetInt("dollor", 100000);
        }

        currentSelectedheli = PlayerPrefs.GetInt("currentheli");
        // Saved position of the current helicopter among the unlocked ones. The loop below
        // recalculates it from the table.
        TempUnlockedNumber = PlayerPrefs.GetInt("tempcurrentheli");

        // Needs an object tagged "soundmanager" in the scene; if none is found the result is null
        // and GetComponent throws.
        soundManager = GameObject.FindGameObjectWithTag("soundmanager").GetComponent<SoundManager>();
        ShouldReloadTheScene = false;
        difficultyValue = 1;
        amountBool = false;
        // HeliProps is read right away, so CSVReading must have filled it before this Start runs.
        heliDataBase = FindObjectOfType<CSVReading>();
        TotalLockedHeli = 0;
        TotalUnlockedHeli = 0;
        // Only the exact strings "yes" and "no" are counted; any other value in isLocked counts as
        // neither locked nor unlocked. Example: with isLocked no, yes, no, no and current heli 2,
        // the totals end as 3 unlocked and 1 locked, with TempUnlockedNumber 1.
        for (int i = 0; i < heliDataBase.HeliProps.Count; i++)
        {
            LockString = heliDataBase.HeliProps[i].isLocked;
            if (LockString == "yes")
            {
                TotalLockedHeli++;
            }
            if (LockString == "no")
            {
                // A heli bought before the current one moves it up the unlocked order, so its place is counted here.
                if (i == currentSelectedheli) TempUnlockedNumber = TotalUnlockedHeli;
                TotalUnlockedHeli++;
                
                // Helicopter i has its shop button at child i − 1, and helicopter 0 has no shop
                // button. The bound check skips tables that have more rows than buttons. Unlocked
                // helicopters have their buttons disabled and hidden, which is what
                // GettingActiveChild later depends on.
                if (i != 0 && i <= LockedHeliBtnsParent.transform.childCount)
                {
                    LockedHeliBtnsParent.transform.GetChild(i - 1).transform.GetComponent<Button>().interactable = false;
                    LockedHeliBtnsParent.transform.GetChild(i - 1).transform.gameObject.SetActive(false);
                }
                
                
            }
        }

        unlocklevels = PlayerPrefs.GetInt("unlockLevels");
        // Zero, meaning no saved value, and negative values are raised to level 1, so the first
        // level is always open.
        if (unlocklevels < 1)
        {
            unlocklevels = 1;
            PlayerPrefs.SetInt("unlockLevels", 1);
        }
        else
        {
            unlocklevels = PlayerPrefs.GetInt("unlockLevels");
        }



        #region Innet Episoders Basically Level Selection
        // Numbers the level buttons across every episode page in order. Example: with 10 levels
        // per page and unlocklevels 13, levels 1–13 lose their lock overlay, levels 14 and up are
        // locked, and UnlockedEpisodeNumber ends at 1.
        TempLevelsCounting = 0;

        for (int i = 0; i < EpisodesPages.Length; i++)
        {
            TotalLevels += EpisodesPages[i].transform.childCount;
            for (int j = 0; j < EpisodesPages[i].transform.childCount; j++)
            {
                TempLevelsCounting++;

                if (TempLevelsCounting <= unlocklevels)
                {   
                    EpisodesPages[i].transform.GetChild(j).transform.GetChild(1).transform.gameObject.SetActive(false);

                    // Overwritten on each unlocked level, so it ends at the page that holds the
                    // highest unlocked level.
                    UnlockedEpisodeNumber = i;
                }
                else
                {
                    EpisodesPages[i].transform.GetChild(j).transform.GetChild(1).transform.gameObject.SetActive(true);
                    EpisodesPages[i].transform.GetChild(j).transform.GetComponent<Button>().interactable = false;                   
                }
               
            }          
        }

        for (int i = 0; i < EpisodesActAllBtns.Length; i++)
        {
            // With UnlockedEpisodeNumber 1, episodes 0 and 1 can be clicked, episode 0 also shows
            // child 2, and episodes 2 and up stay locked.
            if (i <= UnlockedEpisodeNumber)
            {
                EpisodesActAllBtns[i].GetComponent<Button>().interactable = true;
                EpisodesActAllBtns[i].transform.GetChild(1).transform.gameObject.SetActive(false);
                if (i < UnlockedEpisodeNumber)
                {
                    EpisodesActAllBtns[i].transform.GetChild(2).transform.gameObject.SetActive(true);
                }
                
            }
            else
            {
                EpisodesActAllBtns[i].GetComponent<Button>().interactable = false;
                EpisodesActAllBtns[i].transform.GetChild(1).transform.gameObject.SetActive(true);
                EpisodesActAllBtns[i].transform.GetChild(2).transform.gameObject.SetActive(false);
            }
        }


        // Makes the shop list content width one base width per locked helicopter. Example: a base
        // width of 200 with 4 locked helicopters gives 800; with none locked the width becomes 0.
        // Because it multiplies the current width, this relies on running only once per scene
        // load.
        ContentImgSize.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(ContentImgSize.GetComponent<Image>().rectTransform.sizeDelta.x * TotalLockedHeli, ContentImgSize.GetComponent<Image>().rectTransform.sizeDelta.y);
        #endregion



        #region Initial Active Stages
        // SelectedHeli is an index into HeliProps and AllHelis, including locked entries.
        // TempUnlockedNumber is its position among the unlocked ones only.
        SelectedHeli = PlayerPrefs.GetInt("currentheli");
        SelectedLevel = 1;
        MainMenuPanel.SetActive(true);
        EpisodesActPanel.SetActive(false);
        EpisodesPanel.SetActive(false);
        UpperbarPnl.SetActive(false);
        LoadingPanel.SetActive(false);
        SpecialMissionsPanel.SetActive(false);
        CompetitionModePanel.SetActive(false);
        CurrencyShopPanel.SetActive(false);
        BuyHeliBtn.interactable = false;
        Shop_Bar.SetActive(false);
        HeliPriceTxt.transform.parent.transform.gameObject.SetActive(false);
        NotEnoughCashPanel.SetActive(false);
        TrialBtnObj.SetActive(false);
        CentreBarMainMenuPnl.SetActive(false);
        StartMissionBtnObj.SetActive(false);
        Main_UPer_Bar.SetActive(true);
        Main_Bottom_Bar.SetActive(true);
        HeliCopterParent.SetActive(false);
        EnvironmentParent.SetActive(false);
        foreach (var item in EpisodesActPages)
        {
            item.SetActive(false);
        }
        foreach (var item in EpisodesPages)
        {
            item.SetActive(false);
        }
        // Shows the saved helicopter's model and stats and hides the rest. The edge checks here
        // use array positions; the block after the loop then sets the buttons again from the
        // unlocked count.
        for (int i = 0; i < AllHelis.Length; i++)
        {
            if (i == SelectedHeli)
            {
                AllHelis[i].SetActive(true);
                HeliLVTxt.text = "Lv.  " + heliDataBase.HeliProps[SelectedHeli].HeliLv;
                HeliNameTxt.text = heliDataBase.HeliProps[SelectedHeli].HeliName;
                HeliHPTxt.text = heliDataBase.HeliProps[SelectedHeli].HeliHP.ToString("#,##0");
                HleiTopSpeedTxt.text = heliDataBase.HeliProps[SelectedHeli].HeliTopSpeed.ToString("#,##0");
                HeliTurnRateTxt.text = heliDataBase.HeliProps[SelectedHeli].HeliTurnRate.ToString("#,##0");
            }
            else
            {
                AllHelis[i].SetActive(false);
            }
            if (SelectedHeli <= 0)
            {
                HeliPrevBtn.interactable = false;
            }
            else if (SelectedHeli >= AllHelis.Length - 1)
            {
                HeliNextBtn.interactable = false;
            }
        }

        // Example: with 3 unlocked and TempUnlockedNumber 2, next is disabled and prev enabled.
        // When the position is in the middle, neither branch runs and both buttons keep their
        // Inspector state, apart from the edge checks above.
        if (TotalUnlockedHeli <= 1)
        {
            HeliNextBtn.interactable = false;
            HeliPrevBtn.interactable = false;
        }
        else if (TempUnlockedNumber >= (TotalUnlockedHeli - 1))
        {
            HeliNextBtn.interactable = false;
            HeliPrevBtn.interactable = true;
        }
        else if (TempUnlockedNumber <= 0) // the first unlocked heli has none before it
        {
            HeliNextBtn.interactable = true;
            HeliPrevBtn.interactable = false;
        }
        #endregion


    }
    
     

    /// <summary>
    /// Choice 0 clears the static selections and loads the scene two build indices ahead, so the
    /// build order must keep the tutorial there. Any other choice only closes the tutorial prompt.
    /// </summary>
    public void GoToTutorialScene(int choice) {
        if (choice==0)
        {
            TutorialMessageBox.SetActive(false);
            LoadingPanel.SetActive(true);

            currentSelectedheli = 0;
            SelectedLevel = 0;
            LevelReward = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +2);
        }
        else
        {
            TutorialMessageBox.SetActive(false);
        }
    }

    /// <summary>
    /// The Escape key, which is also the Android back button, goes through the same handler as the
    /// on-screen back buttons.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackBtnClick();
        }

        // Re-reads the balances from PlayerPrefs every frame, so purchases and rewards made
        // anywhere show up without an explicit refresh.
        if (MainMenuPanel.activeInHierarchy)
        {
            TotalDiamondsMainMenuTxt.text = PlayerPrefs.GetInt("diamond").ToString("#,##0");
            TotalDollorsMainMenuTxt.text = PlayerPrefs.GetInt("dollor").ToString("#,##0");
            TotalGoldMainMenuTxt.text = PlayerPrefs.GetInt("gold").ToString("#,##0");
        }
        else if (UpperbarPnl.activeInHierarchy)
        {
            TotalDollorsUpperbarTxt.text = PlayerPrefs.GetInt("dollor").ToString("#,##0");
            TotalGoldInUpperBarTxt.text = PlayerPrefs.GetInt("gold").ToString("#,##0");
        }

    }






    /// <summary>
    /// Returns the sibling index of the first active button in the shop list, starting at
    /// tempActiveChildnumberForheli. Unlocked helicopters' buttons are hidden in Start, so this
    /// finds the first locked helicopter. Each recursive step advances the shared field, so the
    /// outer call returns the final value even though the recursive result is discarded. Example:
    /// children 0 and 1 inactive and 2 active gives 2. If there are no locked helicopters, it
    /// disables buying and returns 0.
    /// </summary>
    int GettingActiveChild(int childnumber)
    {
        if (TotalLockedHeli <= 0)
        {
            BuyHeliBtn.interactable = false;
            return 0;
            
        }
        
        // Shop_Bar child 0/0/0/0 is the list content that holds one button per purchasable
        // helicopter.
        if (Shop_Bar.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(tempActiveChildnumberForheli).gameObject.activeInHierarchy)
        {
            return tempActiveChildnumberForheli;
        }

        tempActiveChildnumberForheli++;
        GettingActiveChild(tempActiveChildnumberForheli);

        return tempActiveChildnumberForheli;
    }

    /// <summary>
    /// Handles every menu button, keyed by the number set on the button. The switch covers the
    /// fixed codes, and the range checks after it handle episode (500–532), level (600–799) and
    /// shop helicopter (800–900) codes. The string must be an integer, because int.Parse runs on
    /// every call after the switch and throws otherwise.
    /// </summary>
    public void OnBtnClick(string btnNumber)
    {
        soundManager.PlayButtonSound();

        switch (btnNumber)
        {
            #region Main Menu Buttons
            // Opens a store page in the system browser.
            case ("1"):
                Application.OpenURL(@"https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case ("2"):
                break;

            case ("3"):
                LeaderBoard.Instance.ShowLeaderBoardScore();
                break;

            case ("4"):
                break;

            case ("5"):
                break;

            // Opens the helicopter shop: it swaps the bottom and upper bars, shows the price box
            // and the 3D models, and hides the swipe buttons.
            case ("6"):
                Shop_Bar.SetActive(true);
                CentreBarMainMenuPnl.SetActive(true);
                Main_Bottom_Bar.SetActive(false);
                Main_UPer_Bar.SetActive(false);
                HeliNextBtn.transform.gameObject.SetActive(false);
                HeliPrevBtn.transform.gameObject.SetActive(false);
                UpperbarPnl.SetActive(true);
                HeliPriceTxt.transform.parent.transform.gameObject.SetActive(true);
                EpisodesTitleTxt.text = "Gunship Shop";
                TotalDollorsUpperbarTxt.text = PlayerPrefs.GetInt("dollor").ToString("#,##0");
                TotalGoldInUpperBarTxt.text = PlayerPrefs.GetInt("gold").ToString("#,##0");
                HeliCopterParent.SetActive(true);
                EnvironmentParent.SetActive(true);

                // GettingActiveChild runs twice here. The second call starts from the index the
                // first one found and returns the same value.
                print("current child is: " + GettingActiveChild(0));

                // Invokes the first locked helicopter's list button, which preselects it so the
                // stats, price and buy button are filled in when the shop opens.
                Shop_Bar.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(GettingActiveChild(0)).transform.gameObject.GetComponent<Button>().onClick.Invoke();
                break;

            case ("7"):
                MainMenuPanel.SetActive(false);
                CurrencyShopPanel.SetActive(true);
                // The video-for-dollars button can be clicked only if a rewarded ad is ready when
                // the store opens; it is not updated while the store stays open.
                if (AdsController.Instance.IsUnityRewardedVideoReady())
                {
                    WatchVideoForDollorsBtn.interactable = true;
                }
                else
                {
                    WatchVideoForDollorsBtn.interactable = false;
                }

                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "STORE";

                break;

            case ("8"):
                MainMenuPanel.SetActive(false);
                SpecialMissionsPanel.SetActive(true);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "EXCLUSIVE MISSION";
                break;

            // Opens the chapter panel on the act page last viewed and disables the paging buttons
            // at the first and last pages. The title is 1-based, so index 0 shows "ACT 1".
            case ("9"):
                for (int i = 0; i < EpisodesActPages.Length; i++)
                {
                    EpisodesActPages[i].SetActive(false);
                }
                MainMenuPanel.SetActive(false);
                UpperbarPnl.SetActive(true);
                EpisodesActPanel.SetActive(true);
                EpisodesActPages[EpisodeActPageIndex].SetActive(true);
                if (EpisodeActPageIndex >= EpisodesActPages.Length - 1)
                {
                    EpisodeActNextPageBtn.interactable = false;
                }
                if (EpisodeActPageIndex <= 0)
                {
                    EpisodeActPrevPageBtn.interactable = false;
                }

                EpisodeActTitleTxt.text = "CHAPTER - ACT " + (EpisodeActPageIndex + 1);
                EpisodesTitleTxt.text = "CHAPTERS";
                TotalDollorsUpperbarTxt.text = PlayerPrefs.GetInt("dollor").ToString("#,##0");
                TotalGoldInUpperBarTxt.text = PlayerPrefs.GetInt("gold").ToString("#,##0");

                break;


            case ("10"):
                MainMenuPanel.SetActive(false);
                CompetitionModePanel.SetActive(true);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "COMPETITION";
                break;

                #endregion
            #region Heli Swipe Buttons

            // Steps to the next unlocked helicopter. A locked entry triggers another "11", which
            // skips it, and only an unlocked one is shown, counted and saved. Example: with
            // unlocked 0, 2, 3 and the current heli 0, one press skips 1 and lands on 2 at
            // position 1. Nothing here checks the upper bound, so this depends on next being
            // disabled at the last unlocked helicopter.
            case ("11"):
                SelectedHeli++;
                HeliPrevBtn.interactable = true;

                if (heliDataBase.HeliProps[SelectedHeli].isLocked != "no")
                {
                    OnBtnClick("11");
                }
                else
                {
                    HeliSelectionActivitation(SelectedHeli);
                    TempUnlockedNumber++;
                    PlayerPrefs.SetInt("currentheli", SelectedHeli);
                    PlayerPrefs.SetInt("tempcurrentheli", TempUnlockedNumber);
                }
                // Disables next once the last unlocked helicopter is reached, which keeps later
                // presses from indexing past HeliProps.
                if (TempUnlockedNumber >= (TotalUnlockedHeli - 1))
                {
                    HeliNextBtn.interactable = false;
                }
                break;

            // Mirrors "11" going backwards. Prev is disabled when moving from position 1 or lower,
            // because the destination is the first unlocked helicopter. The position is lowered
            // only when an unlocked entry is reached, so skipped locked entries do not change it.
            case ("12"):
                SelectedHeli--;                
                if (TempUnlockedNumber <= 1)
                {
                    HeliPrevBtn.interactable = false;
                }
                HeliNextBtn.interactable = true;

                if (heliDataBase.HeliProps[SelectedHeli].isLocked != "no")
                {                    
                    OnBtnClick("12");
                }
                else
                {
                    TempUnlockedNumber--;
                    HeliSelectionActivitation(SelectedHeli);
                    PlayerPrefs.SetInt("currentheli", SelectedHeli);
                    PlayerPrefs.SetInt("tempcurrentheli", TempUnlockedNumber);
                }

                break;

            // Paging through act pages. The buttons are disabled at the ends, so the index stays
            // inside EpisodesActPages as long as both ends are reached through these cases.
            case ("13"):
                EpisodeActPageIndex++;
                if (EpisodeActPageIndex >= EpisodesActPages.Length - 1)
                {
                    EpisodeActNextPageBtn.interactable = false;
                }
                EpisodeActPrevPageBtn.interactable = true;
                EpisodeActPageActivation(EpisodeActPageIndex);
                break;

            case ("14"):
                EpisodeActPageIndex--;
                if (EpisodeActPageIndex <= 0)
                {
                    EpisodeActPrevPageBtn.interactable = false;
                }
                EpisodeActNextPageBtn.interactable = true;
                EpisodeActPageActivation(EpisodeActPageIndex);
                break;

            case ("15"):
                BackBtnClick();
                break;
            #endregion

            // Starts the chosen mission with the current static SelectedLevel, LevelReward and
            // LevelDifficulty, and logs the chosen level as an analytics event.
            case ("16"):
                StartCoroutine(StartNextScene());
                Analytics.CustomEvent("Level is Selected from level selection: " + SelectedLevel);
                break;

            case ("17"):
                print("Equip amo");
                break;

            // Cases 18–21 open the same currency shop on a different tab. Each shows one of
            // INAPP_PANEl's four children, gives the matching tab the selected sprite and the
            // other three the normal one, and shows the upper bar.
            case ("18"):
                CurrencyShopPanel.SetActive(true);
                if (MainMenuPanel.activeInHierarchy)
                {
                    MainMenuPanel.SetActive(false);
                }
                INAPP_PANEl.transform.GetChild(0).gameObject.SetActive(true);
                INAPP_PANEl.transform.GetChild(1).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(2).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(3).gameObject.SetActive(false);
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ButtonClick[0];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(3).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "Gold Shop ";
                break;

            case ("19"):
                CurrencyShopPanel.SetActive(true);
                if (MainMenuPanel.activeInHierarchy)
                {
                    MainMenuPanel.SetActive(false);
                }
                INAPP_PANEl.transform.GetChild(0).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(1).gameObject.SetActive(true);
                INAPP_PANEl.transform.GetChild(2).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(3).gameObject.SetActive(false);
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ButtonClick[0];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(3).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "Dollar Shop ";
                break;


            case ("20"):
                CurrencyShopPanel.SetActive(true);
                if (MainMenuPanel.activeInHierarchy)
                {
                    MainMenuPanel.SetActive(false);
                }
                INAPP_PANEl.transform.GetChild(0).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(1).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(2).gameObject.SetActive(true);
                INAPP_PANEl.transform.GetChild(3).gameObject.SetActive(false);
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = ButtonClick[0];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(3).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "Diamond Shop ";
                break;

            case ("21"):
                CurrencyShopPanel.SetActive(true);
                if (MainMenuPanel.activeInHierarchy)
                {
                    MainMenuPanel.SetActive(false);
                }
                INAPP_PANEl.transform.GetChild(0).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(1).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(2).gameObject.SetActive(false);
                INAPP_PANEl.transform.GetChild(3).gameObject.SetActive(true);
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = ButtonClick[1];
                CurrencyShopPanel.transform.GetChild(0).transform.GetChild(3).gameObject.GetComponent<Image>().sprite = ButtonClick[0];
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "Consumeable Shop ";
                break;

            // Easy. The sprite and difficulty are set first, then the stored level code is
            // replayed so the level block below recalculates the reward and its text with
            // difficultyValue 1. Before any level is clicked, the replayed code is "0", which
            // matches nothing.
            case ("22"):
                difficultyEasyBtn.GetComponent<Image>().sprite = ButtonClick[0];
                difficultyNormalBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyhardBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyValue = 1;
                LevelDifficulty = 1;
                OnBtnClick(temp_current_level.ToString());

                // The newest unlocked level pays ten times the table reward. Example: Rewards1 500
                // with SelectedLevel equal to unlocklevels gives 5000, and replaying an older
                // level gives 500.
                tempLevelReward = missionDetails[SelectedLevel - 1].Rewards1;
                if (unlocklevels == SelectedLevel)
                {
                    LevelReward = tempLevelReward * 10;
                }
                else
                {
                    LevelReward = tempLevelReward;
                }
                break;

            // Normal uses Rewards2 and a 1.5 difficulty multiplier; the replay at the end of the
            // case recalculates the displayed reward with these values.
            case ("23"):
                tempLevelReward = missionDetails[SelectedLevel - 1].Rewards2;
                if (unlocklevels == SelectedLevel)
                {
                    LevelReward = tempLevelReward * 10;
                }
                else
                {
                    LevelReward = tempLevelReward;
                }
                difficultyEasyBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyNormalBtn.GetComponent<Image>().sprite = ButtonClick[0];
                difficultyhardBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyValue = 2;
                LevelDifficulty = 1.5f;
                OnBtnClick(temp_current_level.ToString());
                break;

            // Hard uses Rewards3 and a multiplier of 2.
            case ("24"):
                tempLevelReward = missionDetails[SelectedLevel - 1].Rewards3;
                if (unlocklevels == SelectedLevel)
                {
                    LevelReward = tempLevelReward * 10;
                }
                else
                {
                    LevelReward = tempLevelReward;
                }
                difficultyEasyBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyNormalBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyhardBtn.GetComponent<Image>().sprite = ButtonClick[0];
                difficultyValue = 3;
                LevelDifficulty = 2f;
                OnBtnClick(temp_current_level.ToString());
                break;

            // Buys the helicopter last picked in the shop if its price is no more than the dollar
            // balance. The purchase is recorded both in the in-memory table and under the pref key
            // made of the index followed by "isLocked", for example "3isLocked". The lock counts
            // and swipe range update only after the scene reloads.
            case ("25"):
                TempHeliSerialBool = false;
                print("buyHeliStart ---- ");
                if (heliDataBase.HeliProps[LoadHeliSerialNumber].HleiPrice <= PlayerPrefs.GetInt("dollor"))
                {
                    PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") - heliDataBase.HeliProps[LoadHeliSerialNumber].HleiPrice);

                    TotalDollorsMainMenuTxt.text = PlayerPrefs.GetInt("dollor").ToString();
                    TotalDollorsUpperbarTxt.text = PlayerPrefs.GetInt("dollor").ToString();

                    // Uses the same i − 1 button mapping as Start, so this needs
                    // LoadHeliSerialNumber to be at least 1.
                    LockedHeliBtnsParent.transform.GetChild(LoadHeliSerialNumber - 1).transform.GetComponent<Button>().interactable = false;
                    BuyHeliBtn.interactable = false;
                    heliDataBase.HeliProps[LoadHeliSerialNumber].isLocked = "no";
                    PlayerPrefs.SetString(LoadHeliSerialNumber + "isLocked", "no");
                    ShouldReloadTheScene = true;

                }
                else
                {
                    print("You don't have Enough Panel");
                    NotEnoughCashPanel.SetActive(true);
                }
                break;

            // Clears every saved pref, writes fixed currency balances and an unlocked level count,
            // saves, and reloads the scene so Start rebuilds everything from the new values.
            case ("26"):
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("diamond", 0);
                PlayerPrefs.SetInt("dollor", 90000000);
                PlayerPrefs.SetInt("gold", 500);
                unlocklevels = 20;
                PlayerPrefs.SetInt("unlockLevels", 25);
                PlayerPrefs.Save();

                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

                break;

            case ("27"):
                NotEnoughCashPanel.SetActive(false);
                break;

            // Trial: unlocks the selected helicopter like a purchase but without charging, sets
            // its "trial" flag so the trial button is not offered again, and reloads the menu.
            case ("28"):
                LockedHeliBtnsParent.transform.GetChild(LoadHeliSerialNumber - 1).transform.GetComponent<Button>().interactable = false;
                BuyHeliBtn.interactable = false;
                heliDataBase.HeliProps[LoadHeliSerialNumber].isLocked = "no";
                PlayerPrefs.SetString(LoadHeliSerialNumber + "isLocked", "no");
                PlayerPrefs.SetInt("trial" + LoadHeliSerialNumber, 1);
                ShouldReloadTheScene = true;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                break;
            case ("29"):
                Application.Quit();
                break;
            case ("30"):
                MainMenuPanel.SetActive(true);
                QuitPanel.SetActive(false);
                break;

            case ("31"):
                BackBtnClick();
                break;

            // Moves from level selection to the helicopter selection screen with the start mission
            // button shown. BackBtnClick's last branch recognises this state by that button and
            // the centre bar.
            case ("32"):
                Main_Bottom_Bar.SetActive(false);
                EpisodesPanel.SetActive(false);
                MainMenuPanel.SetActive(true);
                CentreBarMainMenuPnl.SetActive(true);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "GUNSHIP SELECTION";
                Main_UPer_Bar.SetActive(false);
                StartMissionBtnObj.SetActive(true);
                HeliCopterParent.SetActive(true);
                EnvironmentParent.SetActive(true);
                break;

        }

        int EpisodeNumber = int.Parse(btnNumber);
        // Opens an episode's level page: 500 maps to page 0 with the title "EPISODE 1". It also
        // invokes the page's first child button so a level is already selected when the page
        // opens.
        if (EpisodeNumber >= 500 && EpisodeNumber <= 532)
        {
            for (int i = 0; i < EpisodesPages.Length; i++)
            {
                EpisodesPages[i].SetActive(false);
            }
            EpisodesActPanel.SetActive(false);
            EpisodesPanel.SetActive(true);
            EpisodesPages[EpisodeNumber - 500].SetActive(true);
            EpisodesPages[EpisodeNumber - 500].transform.GetChild(0).transform.gameObject.GetComponent<Button>().onClick.Invoke();
            EpisodesTitleTxt.text = "EPISODE " + (EpisodeNumber - 499);
        }

        int LevelNumber = int.Parse(btnNumber);
        // Level buttons: the code minus 600 is the 1-based level and the code minus 601 is its
        // missionDetails index. Example: 603 selects level 3 and missionDetails[2]. Picking a
        // different level resets the difficulty to easy; replaying the same code, as the
        // difficulty cases do, keeps the current difficulty.
        if (LevelNumber >= 600 && LevelNumber < 800)
        {
            if (temp_current_level != LevelNumber)
            {
                difficultyValue = 1;
                LevelDifficulty = 1;
            }
            temp_current_level = LevelNumber;
            SelectedLevel = LevelNumber - 600;
            MissionDescriptionTxt.text = missionDetails[LevelNumber - 601].Mission;
            MissionObjectivesTxt.text = missionDetails[LevelNumber - 601].Objectives;

            // The mission's DifficultyLevel sets how many difficulty buttons appear: 1 shows easy,
            // 2 adds normal and 3 adds hard. Other values leave the buttons as they were.
            switch (missionDetails[LevelNumber - 601].DifficultyLevel)
            {
                case 1:
                    difficultyEasyBtn.transform.gameObject.SetActive(true);
                    difficultyNormalBtn.transform.gameObject.SetActive(false);
                    difficultyhardBtn.transform.gameObject.SetActive(false);
                    break;
                case 2:
                    difficultyEasyBtn.transform.gameObject.SetActive(true);
                    difficultyNormalBtn.transform.gameObject.SetActive(true);
                    difficultyhardBtn.transform.gameObject.SetActive(false);
                    break;
                case 3:
                    difficultyEasyBtn.transform.gameObject.SetActive(true);
                    difficultyNormalBtn.transform.gameObject.SetActive(true);
                    difficultyhardBtn.transform.gameObject.SetActive(true);
                    break;
            }
            if (difficultyValue == 1)
            {
                difficultyEasyBtn.GetComponent<Image>().sprite = ButtonClick[0];
                difficultyNormalBtn.GetComponent<Image>().sprite = ButtonClick[1];
                difficultyhardBtn.GetComponent<Image>().sprite = ButtonClick[1];


                tempLevelReward = missionDetails[LevelNumber - 601].Rewards1;
                // LevelNumber − 601 + 1 is the same as SelectedLevel, so the tenfold reward
                // applies only to the newest unlocked level, as in the difficulty cases.
                if (unlocklevels == LevelNumber - 601 + 1)
                {
                    LevelReward = tempLevelReward * 10;

                }
                else
                {
                    LevelReward = tempLevelReward;

                }
                missionRewardsTxt.text = LevelReward.ToString("#,##0");

            }
            else if (difficultyValue == 2)
            {

                tempLevelReward = missionDetails[LevelNumber - 601].Rewards2;
                if (unlocklevels == LevelNumber - 601 + 1)
                {
                    LevelReward = tempLevelReward * 10;

                }
                else
                {
                    LevelReward = tempLevelReward;

                }
                missionRewardsTxt.text = LevelReward.ToString("#,##0");

            }
            else if (difficultyValue == 3)
            {

                tempLevelReward = missionDetails[LevelNumber - 601].Rewards3;
                if (unlocklevels == LevelNumber - 601 + 1)
                {
                    LevelReward = tempLevelReward * 10;

                }
                else
                {
                    LevelReward = tempLevelReward;

                }
                missionRewardsTxt.text = LevelReward.ToString("#,##0");

            }

            print("selected level is: " + SelectedLevel);

            // Recolours every unlocked level button across all pages, using the same global
            // numbering as Start, so only the selected one stands out. Locked buttons keep their
            // colour.
            TempLevelsCounting = 0;
            for (int i = 0; i < EpisodesPages.Length; i++)
            {
                TotalLevels += EpisodesPages[i].transform.childCount;
                for (int j = 0; j < EpisodesPages[i].transform.childCount; j++)
                {
                    TempLevelsCounting++;

                    if (TempLevelsCounting <= unlocklevels)
                    {
                        if (TempLevelsCounting == SelectedLevel)
                        {
                            EpisodesPages[i].transform.GetChild(j).transform.GetComponent<Image>().color = ButtonHighlightColor[3];
                        }
                        else
                        {
                            EpisodesPages[i].transform.GetChild(j).transform.GetComponent<Image>().color = ButtonHighlightColor[2];
                        }
                        
                        
                    }
                    
                }
            }



        }

        #region Introduction to heli serial number details while we click on heli list content
        // Shop list buttons send 800 plus the helicopter index, so 803 selects helicopter 3. The
        // model and stats update whether the helicopter is locked or not, and buying is enabled
        // only while it is still locked.
        if (int.Parse(btnNumber) >= 800 && int.Parse(btnNumber) <= 900)
        {
            LoadHeliSerialNumber = int.Parse(btnNumber);
            if (LoadHeliSerialNumber >= 800 && LoadHeliSerialNumber <= 900)
            {
                LoadHeliSerialNumber -= 800;
                HeliSelectionActivitation(LoadHeliSerialNumber);
                LockString = heliDataBase.HeliProps[LoadHeliSerialNumber].isLocked;
                if (LockString == "yes")
                {
                    BuyHeliBtn.interactable = true;
                }
                else
                {
                    BuyHeliBtn.interactable = false;
                }

                print("heli shop bar button invoked ----- " + LoadHeliSerialNumber);

                // Only helicopters 8 and 14 can be tried out, and only while their "trial8" or
                // "trial14" pref is still 0.
                if (LoadHeliSerialNumber == 8 || LoadHeliSerialNumber == 14)
                {
                    if (LoadHeliSerialNumber == 8 && PlayerPrefs.GetInt("trial8") == 0)
                    {
                        TrialBtnObj.SetActive(true);
                    }
                    else if (LoadHeliSerialNumber == 14 && PlayerPrefs.GetInt("trial14") == 0)
                    {
                        TrialBtnObj.SetActive(true);
                    }
                    else
                    {
                        TrialBtnObj.SetActive(false);
                    }

                }
                else
                {
                    TrialBtnObj.SetActive(false);
                }
            }


        }

        #endregion
    }

    /// <summary>
    /// Shows the loading panel and the interstitial, then loads the next build index. The load
    /// happens on the next frame, so the current frame still runs the ad call and the zero-second
    /// yield.
    /// </summary>
    IEnumerator StartNextScene()
    {

        LoadingPanel.SetActive(true);
        AdsController.Instance.ShowAdmobInterstitial();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

        yield return new WaitForSeconds(0f);


    }

    /// <summary>
    /// Shows only the act page at the given index. The title is built from EpisodeActPageIndex,
    /// which matches the argument at both call sites.
    /// </summary>
    void EpisodeActPageActivation(int index)
    {
        for (int i = 0; i < EpisodesActPages.Length; i++)
        {
            if (i == index)
            {
                EpisodesActPages[i].SetActive(true);
            }
            else
            {
                EpisodesActPages[i].SetActive(false);
            }
        }

        EpisodeActTitleTxt.text = "CHAPTER - ACT " + (EpisodeActPageIndex + 1);
    }

    /// <summary>
    /// Shows one helicopter model, records it in the static currentSelectedheli and fills the stats
    /// and price texts from the table. It does not check the lock state; callers handle that and
    /// decide whether to save the choice.
    /// </summary>
    void HeliSelectionActivitation(int selectedH)
    {
        for (int i = 0; i < AllHelis.Length; i++)
        {
            if (i == selectedH)
            {
                AllHelis[i].SetActive(true);
            }
            else if (AllHelis[i].activeInHierarchy)
            {
                AllHelis[i].SetActive(false);
            }
        }
        currentSelectedheli = selectedH;
        HeliLVTxt.text = "Lv.  " + heliDataBase.HeliProps[selectedH].HeliLv;
        HeliNameTxt.text = heliDataBase.HeliProps[selectedH].HeliName;
        HeliHPTxt.text = heliDataBase.HeliProps[selectedH].HeliHP.ToString("#,##0");
        HleiTopSpeedTxt.text = heliDataBase.HeliProps[selectedH].HeliTopSpeed.ToString("#,##0");
        HeliTurnRateTxt.text = heliDataBase.HeliProps[selectedH].HeliTurnRate.ToString("#,##0");
        HeliPriceTxt.text = heliDataBase.HeliProps[selectedH].HleiPrice.ToString("#,##0");
    }

    /// <summary>
    /// Returns to the previous screen. The checks run in a fixed order and only the first match
    /// acts, so a panel checked earlier wins when several are active. For example, the currency
    /// shop is checked before the screens it can be opened over, and it returns to whichever one is
    /// still active beneath it.
    /// </summary>
    void BackBtnClick()
    {
        soundManager.PlayButtonSound();
        // The main menu with the bottom bar visible is the top-level screen, so back from there
        // opens the quit prompt.
        if (MainMenuPanel.activeInHierarchy && Main_Bottom_Bar.activeInHierarchy)
        {
            MainMenuPanel.SetActive(false);
            QuitPanel.SetActive(true);


            print("At back 1");
        }
        else if (SpecialMissionsPanel.activeInHierarchy)
        {
            if (CurrencyShopPanel.activeInHierarchy)
            {
                SpecialMissionsPanel.SetActive(true);
                CurrencyShopPanel.SetActive(false);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "EXCLUSIVE MISSION";
                print("At back 3");
            }
            else
            {
                UpperbarPnl.SetActive(false);
                SpecialMissionsPanel.SetActive(false);
                MainMenuPanel.SetActive(true);
                print("At back 3");
            }

            print("At back 2");

        }
        else if (CurrencyShopPanel.activeInHierarchy)
        {
            // The currency shop was opened from the helicopter selection screen, so back returns
            // to that selection.
            if (StartMissionBtnObj.activeSelf && CentreBarMainMenuPnl.activeSelf)
            {
                CurrencyShopPanel.SetActive(false);
                MainMenuPanel.SetActive(true);
                CentreBarMainMenuPnl.SetActive(true);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "GUNSHIP SELECTION";
                UpperbarPnl.SetActive(true);
                print("At back 3");
            }

            else if (Shop_Bar.activeInHierarchy)
            {
                MainMenuPanel.SetActive(true);
                CurrencyShopPanel.SetActive(false);
                Main_Bottom_Bar.SetActive(false);
                EpisodesTitleTxt.text = "Gunship Shop";
                HeliCopterParent.SetActive(false);
                EnvironmentParent.SetActive(false);
                print("At back 3");
            }
            else if (CompetitionModePanel.activeInHierarchy)
            {
                CompetitionModePanel.SetActive(true);
                CurrencyShopPanel.SetActive(false);
                EpisodesTitleTxt.text = "COMPETITION ";
                print("At back 3");
            }
            else if (EpisodesActPanel.activeInHierarchy)
            {
                EpisodesActPanel.SetActive(true);
                CurrencyShopPanel.SetActive(false);
                UpperbarPnl.SetActive(true);
                EpisodesTitleTxt.text = "CHAPTERS ";
                print("At back 3");
            }
            else
            {
                CurrencyShopPanel.SetActive(false);
                UpperbarPnl.SetActive(false);
                MainMenuPanel.SetActive(true);
                print("At back 3");
            }

            print("At back 3");
        }
        else if (CompetitionModePanel.activeInHierarchy)
        {
            UpperbarPnl.SetActive(false);
            CompetitionModePanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            print("At back 4");
        }
        else if (QuitPanel.activeInHierarchy)
        {
            QuitPanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            print("At back 5");
        }
        else if (EpisodesActPanel.activeInHierarchy)
        {
            EpisodesActPanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            Main_Bottom_Bar.SetActive(true);
            Main_UPer_Bar.SetActive(true);
            UpperbarPnl.SetActive(false);
            CentreBarMainMenuPnl.SetActive(false);
            print("At back 6");
        }
        else if (EpisodesPanel.activeInHierarchy)
        {
            EpisodesPanel.SetActive(false);
            EpisodesActPanel.SetActive(true);
            EpisodesTitleTxt.text = "EPISODE";
            print("At back 7");
        }
        else if (Shop_Bar.activeInHierarchy && MainMenuPanel.activeInHierarchy && UpperbarPnl.activeInHierarchy)
        {

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            Main_UPer_Bar.SetActive(true);
            Shop_Bar.SetActive(false);
            UpperbarPnl.SetActive(false);
            CentreBarMainMenuPnl.SetActive(false);
            HeliPriceTxt.transform.parent.transform.gameObject.SetActive(false);
            print("At back 8");
        }
        else if (StartMissionBtnObj.activeSelf && CentreBarMainMenuPnl.activeSelf)
        {
            CentreBarMainMenuPnl.SetActive(false);
            StartMissionBtnObj.SetActive(false);
            OnBtnClick("9");
            HeliCopterParent.SetActive(false);
            EnvironmentParent.SetActive(false);
            print("at back 9");
        }



    }
    /// <summary>
    /// this is in app purchase
    /// </summary>
    public void OnInApppurchaseBtnClick(string PurchaseBtnNumber)
    {
        // Codes 10–13 swap gold for dollars at fixed rates: 40 gold for 210000, 100 for 550000,
        // 200 for 1150000 and 400 for 2400000. They are refused with a toast if the gold balance
        // is below the cost. Empty cases do nothing, and unknown codes only print a message.
        switch (PurchaseBtnNumber)
        {
            case "1":

                break;
            case "2":

                break;
            case "3":

                break;
            case "4":

                break;
            case "5":

                break;
            case "6":

                break;
            case "7":

                break;
            case "8":

                break;
            // Requests a rewarded video, tagging it 1 in RewardedIndex, and shows a toast instead
            // if no video is ready.
            case "9":
                
                if (AdsController.Instance.IsUnityRewardedVideoReady()){
                    RewardedIndex = 1;
                    AdsController.Instance.ShowUnityRewardedvideo();
                }
                else
                {
                    
                    gameObject.GetComponent<ShowToast>().MakeAToast("Video Not Ready");
                }
                
                break;

            case "10":
                if (PlayerPrefs.GetInt("gold")>=40)
                {
                    PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") + 210000);
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 40);
                }
                else
                {
                    gameObject.GetComponent<ShowToast>().MakeAToast("Not Enough Gold");
                }
                break;
            case "11":
                if (PlayerPrefs.GetInt("gold") >= 100)
                {
                    PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") + 550000);
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 100);
                }
                else
                {
                    gameObject.GetComponent<ShowToast>().MakeAToast("Not Enough Gold");
                }
                break;
            case "12":
                if (PlayerPrefs.GetInt("gold") >= 200)
                {
                    PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") + 1150000);
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 200);
                }
                else
                {
                    gameObject.GetComponent<ShowToast>().MakeAToast("Not Enough Gold");
                }
                break;
            case "13":
                if (PlayerPrefs.GetInt("gold") >= 400)
                {
                    PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") + 2400000);
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 400);
                }
                else
                {
                    gameObject.GetComponent<ShowToast>().MakeAToast("Not Enough Gold");
                }
                break;
            case "14":

                break;
            case "15":

                break;
            case "16":

                break;
            case "17":

                break;
            case "18":

                break;
            case "19":

                break;
            case "20":

                break;
            case "21":

                break;
            case "22":

                break;
            case "23":

                break;
            case "24":

                break;
            case "25":

                break;
            case "26":

                break;
            case "27":

                break;
            case "28":

                break;
            // Same as code 9 but tagged 3 in RewardedIndex.
            case "29":

                if (AdsController.Instance.IsUnityRewardedVideoReady())
                {
                    RewardedIndex = 3;
                    AdsController.Instance.ShowUnityRewardedvideo();
                }
                else
                {
                    
                    gameObject.GetComponent<ShowToast>().MakeAToast("Video Not Ready");
                }
                break;
            default:
                print("Enter valid Button number");
                break;
        }
    }
    
    /// <summary>
    /// Grants the gold for a completed purchase: codes 1–8 add 50, 150, 300, 500, 750, 1200, 1800
    /// and 2500 gold. The other listed codes and any unlisted string change nothing.
    /// </summary>
    public void OnSuccessfulPayment(string btnnumber)
    {
        switch (btnnumber)
        {
            case "1":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 50);
                break;
            case "2":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 150);
                break;
            case "3":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 300);
                break;
            case "4":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 500);
                break;
            case "5":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 750);
                break;
            case "6":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 1200);
                break;
            case "7":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 1800);
                break;
            case "8":
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 2500);
                break;
            case "9":

                break;
            case "10":

                break;
            case "11":

                break;
            case "12":

                break;
            case "13":

                break;
        }
    }
}
