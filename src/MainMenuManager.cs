/*
 * Runs the main menu scene of a helicopter game, using one MonoBehaviour that switches UI panels
 * and stores all progress in PlayerPrefs. Awake restores the last chosen heli and level, and Start
 * builds the menu from saved keys such as coins, level, sound and per-heli ownership. Every UI
 * button calls OnButtonClick with a number that picks an action: move between panels, step through
 * the heli or level carousels, buy helis, upgrades or missiles, and handle the privacy panel.
 * Choosing a level copies the chosen heli and level into static fields and loads the next scene in
 * build order. PlayerStore and Prices hold the per-heli upgrade tiers edited in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class MainMenuManager : MonoBehaviour
{
    //For UI Panels 
    public GameObject MainMenuPanel, vehicleGunSelpanel, LevelSelectionPanel, Quitpanel, SoundOn, SoundOff, LoadingPanel, HeliLockImg, HeliPlayBtnObj, UpgradeBtnObj, StorePannel, HeliBuyBtnObj, RemoveAdsBtn, BuyAllHeliBtn, UnlockAllLevelsBtn, PrivacyPanelMain, PrivacyImg1, PrivacyImg2, notEnoughCashPnl;
    /// <summary>
    /// Level buttons are indexed by level number and are made interactable up to the saved "level"
    /// value.
    /// </summary>
    public Button[] LevelButtons;
    public Button LeftBtn, RightBtn, levelLeftBtn, LevelRightBtn, HeliBuyBtn, WatchAdBtn, StealthUpdateBtn, BulletPowerUpdateBtn, MissilePowerUpdateBtn;
    /// <summary>
    /// Helis and HeliSpecs are parallel arrays indexed by heli number, and LevelBtnsObj by level
    /// number; only one entry of each is shown at a time.
    /// </summary>
    public GameObject[] Helis, LevelBtnsObj, HeliSpecs;
    private bool isSoundOn;
    private SoundManager soundManager;
    /// <summary>
    /// LevelBtnIndex is the zero-based level shown in the level carousel; it is one less than
    /// SelectedLevel once a level is chosen.
    /// </summary>
    private int LevelBtnIndex, skyboxindex;
    /// <summary>
    /// Price of each heli, indexed like Helis; read both to label the price and to check and deduct
    /// coins on purchase.
    /// </summary>
    public int[] Heliprice;
    /// <summary>
    /// Static so other scenes can read them after this one unloads; the three power values are
    /// filled from plyrs when case 13 confirms a heli.
    /// </summary>
    public static int SelectedLevel, SelectedHeli, stealthOfPlayer, BulletPowerOfPlayer, MissilePowerOfPlayer;
    public Text TotalCoinsTxt, CurrentHeliPrice, StealthPricetxt, BulletPwrPricePxt, MissilePwrPriceTxt, coinsInStoreTxt, TotalMissilesTxt;
    private bool IsAdWatched, isRewardedVideoWatched;
    /// <summary>
    /// When another scene sets this to true, Start opens straight on level selection and clears it
    /// so the next visit opens normally.
    /// </summary>
    public static bool ToNextLevel;
    public InputField lvlnbr;
    AsyncOperation async;
    /// <summary>
    /// Upgrade tiers per heli, indexed like Helis; the saved tier number for a heli is used as an
    /// index into each of its arrays.
    /// </summary>
    public PlayerStore[] plyrs;
    public Slider StealthUpdateSlider, BulletUpdateSlider, MissileUpdateSlider;
    private void Awake()
    {
        // Restores normal time, since a scene that paused the game may have left timeScale at
        // zero.
        Time.timeScale = 1f;
        SelectedHeli = PlayerPrefs.GetInt("cHeli");
        SelectedLevel = PlayerPrefs.GetInt("cLevel");
        // The carousel opens on the saved zero-based level, so it shows the level picked last
        // time.
        LevelBtnIndex = SelectedLevel;
    }
    IEnumerator loadScene()
    {
        // Starts loading the next scene in build order but holds activation, so the scene does not
        // switch in until allowSceneActivation becomes true.
        async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        async.allowSceneActivation = false;
        yield return async;
    }
    // Use this for initialization
    void Start()
    {
        
        // A new player starts with 40 missiles; the key is written only when it does not exist
        // yet, so a saved count is kept.
        if (!PlayerPrefs.HasKey("totalmissiles"))
        {
            PlayerPrefs.SetInt("totalmissiles", 40);
        }
        IsAdWatched = false;
        MainMenuPanel.SetActive(true);
        LevelSelectionPanel.SetActive(false);
        Quitpanel.SetActive(false);
        vehicleGunSelpanel.SetActive(false);
        LoadingPanel.SetActive(false);
        StorePannel.SetActive(false);
        // The menu needs a SoundManager already in the scene; the two sound calls in Start and
        // OnButtonClick go through this reference.
        soundManager = FindObjectOfType<SoundManager>().GetComponent<SoundManager>();
        // A "sound" value of 0 means sound is on, so a new player with no key starts with sound
        // on.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
        if (LevelButtons.Length > 0)
        {
            for (int i = 0; i < LevelButtons.Length; i++)
            {
                // Unlocks every level up to and including the saved "level" value; for example
                // "level" 2 enables buttons 0, 1 and 2.
                if (i <= PlayerPrefs.GetInt("level"))
                {
                    LevelButtons[i].interactable = true;
                }
                else
                {
                    LevelButtons[i].interactable = false;
                }
                if (i == LevelBtnIndex)
                {
                    LevelBtnsObj[i].SetActive(true);
                    // Arrows are disabled only at the ends of the carousel; for a middle level
                    // both keep whatever state the scene gave them.
                    if (i == 0)
                    {
                        levelLeftBtn.interactable = false;
                        LevelRightBtn.interactable = true;
                    }
                    else if (i == LevelBtnsObj.Length - 1)
                    {
                        LevelRightBtn.interactable = false;
                        levelLeftBtn.interactable = true;
                    }
                }
                else
                {
                    LevelBtnsObj[i].SetActive(false);
                }
            }
        }
        if (Helis.Length > 0)
        {
            for (int i = 0; i < Helis.Length; i++)
            {
                if (i == SelectedHeli)
                {
                    Helis[i].SetActive(true);
                    HeliSpecs[i].SetActive(true);
                }
                else
                {
                    Helis[i].SetActive(false);
                    HeliSpecs[i].SetActive(false);
                }
            }
            // Same end-of-carousel rule as for levels: the left arrow is off at the first heli and
            // the right arrow at the last.
            if (SelectedHeli <= 0)
            {
                LeftBtn.interactable = false;
                RightBtn.interactable = true;
            }
            else if (SelectedHeli == Helis.Length - 1)
            {
                LeftBtn.interactable = true;
                RightBtn.interactable = false;
            }
        }
        soundManager.PlayBGMusic();
        HeliLockImg.SetActive(false);
        // The first heli is marked owned so a new player always has one heli to fly.
        if (PlayerPrefs.GetInt("heli0") == 0)
        {
            PlayerPrefs.SetInt("heli0", 1);
        }
        HeliBuyBtnObj.SetActive(false);
        Invoke("ShowBanner", 0.5f);
        // A nonzero flag for a purchased item hides its button so it cannot be offered again.
        if(PlayerPrefs.GetInt("removead") != 0)
        {
            RemoveAdsBtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlockHeli") != 0)
        {
            BuyAllHeliBtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlockLevels") != 0)
        {
            UnlockAllLevelsBtn.SetActive(false);
        }
        if (ToNextLevel)
        {
            ToNextLevel = false;
            MainMenuPanel.SetActive(false);
            vehicleGunSelpanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }
        Invoke("ShowBanner", 0.5f);
        
        DataPrivacy.Initialize();
        // The privacy panel opens once on first launch; the flag is set before showing it, so
        // later launches start with it closed.
        if (PlayerPrefs.GetInt("privacy") == 0)
        {
            PlayerPrefs.SetInt("privacy", 1);
            PrivacyPanelMain.SetActive(true);
            PrivacyImg1.SetActive(true);
            PrivacyImg2.SetActive(false);
        }
        else
        {
            PrivacyPanelMain.SetActive(false);
            PrivacyImg1.SetActive(true);
            PrivacyImg2.SetActive(false);
        }
    }
    private void ShowBanner()
    {
        if (PlayerPrefs.GetInt("removead") == 0)
        {
        }
    }
   // Update is called once per frame
    void Update()
    {
		// The hardware back key walks back through panels the same way as the on-screen back
		// button (case 11).
		if (Input.GetKeyUp(KeyCode.Escape)){
			backBtnMethod();
		}
        // Labels are refreshed every frame while a panel is visible, so coin and missile counts
        // follow purchases without extra calls.
        if (vehicleGunSelpanel.activeInHierarchy)
        {
            TotalCoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();
            CurrentHeliPrice.text = Heliprice[SelectedHeli].ToString();
        }
        else if (StorePannel.activeInHierarchy)
        {
            coinsInStoreTxt.text = PlayerPrefs.GetInt("coins") + "";
            TotalMissilesTxt.text = PlayerPrefs.GetInt("totalmissiles") + "";
        }
    }
    /// <summary>
    /// Checks panels in a fixed order and acts on the first visible one: level select goes to heli
    /// select, heli select and quit go to the main menu, the main menu opens the quit panel, and
    /// the store returns to heli select.
    /// </summary>
    void backBtnMethod()
    {
        if(LevelSelectionPanel.activeInHierarchy)
        {
            LevelSelectionPanel.SetActive(false);
            vehicleGunSelpanel.SetActive(true);
        }
        else if(vehicleGunSelpanel.activeInHierarchy)
        {
            vehicleGunSelpanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            ShowBanner();
        }
        else if (Quitpanel.activeInHierarchy)
        {
            MainMenuPanel.SetActive(true);
            Quitpanel.SetActive(false);
            ShowBanner();
        }
        else if (MainMenuPanel.activeInHierarchy)
        {
            MainMenuPanel.SetActive(false);
            Quitpanel.SetActive(true);
        }
        else if (StorePannel.activeInHierarchy)
        {
            vehicleGunSelpanel.SetActive(true);
            StorePannel.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the loading panel again after a zero-second wait, which moves the hide to a later
    /// frame than the one that showed it.
    /// </summary>
    IEnumerator ShowLoading()
    {
        yield return new WaitForSeconds(0.0f);
        LoadingPanel.SetActive(false);
    }
    /// <summary>
    /// Single handler for all menu buttons; i is the number set on each button, and every press
    /// plays the click sound first.
    /// </summary>
    public void OnButtonClick(int i)
    {
        soundManager.PlayButtonSound();
        switch(i)
        {
            // Opens heli selection from the main menu, with the loading panel briefly shown over
            // it.
            case 1:
                MainMenuPanel.SetActive(false);
                vehicleGunSelpanel.SetActive(true);
                LoadingPanel.SetActive(true);
                StartCoroutine(ShowLoading());
                break;
            case 2:
                // Toggles the stored sound flag (0 on, 1 off) and saves it at once, then asks
                // SoundManager to restart background music, which reads the new setting.
                if(isSoundOn)
                {
                    isSoundOn = false;
                    SoundOn.SetActive(false);
                    SoundOff.SetActive(true);
                    PlayerPrefs.SetInt("sound", 1);
                    PlayerPrefs.Save();
                    soundManager.PlayBGMusic();
                }
                else
                {
                    isSoundOn = true;
                    SoundOn.SetActive(true);
                    SoundOff.SetActive(false);
                    PlayerPrefs.SetInt("sound", 0);
                    PlayerPrefs.Save();
                    soundManager.PlayBGMusic();
                    soundManager.PlayButtonSound();
                }
                break;
            case 3:
                break;
            case 4:
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;
            case 5:
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;
            case 6:
                MainMenuPanel.SetActive(false);
                Quitpanel.SetActive(true);
                break;
            case 7:
                Application.Quit();
                break;
            case 8:
                Quitpanel.SetActive(false);
                MainMenuPanel.SetActive(true);
                break;
            case 9:
                #region Going to Next Heli 
                // Steps to the next heli and clamps at the last one; for example with 3 helis,
                // going from 1 to 2 reaches the end, so the right arrow turns off.
                if (vehicleGunSelpanel.activeInHierarchy)
                {
                    SelectedHeli++;
                    if (SelectedHeli >= Helis.Length - 1)
                    {
                        SelectedHeli = Helis.Length - 1;
                        RightBtn.interactable = false;
                        LeftBtn.interactable = true;
                    }
                    else
                    {
                        LeftBtn.interactable = true;
                    }
                    changeHeli(SelectedHeli);
                    // An unowned heli ("heli" + index is 0) shows the lock and buy button instead
                    // of play and upgrade, and buying is allowed only if coins cover its price.
                    if (PlayerPrefs.GetInt("heli" + SelectedHeli) == 0)
                    {
                        UpgradeBtnObj.SetActive(false);
                        HeliPlayBtnObj.SetActive(false);
                        HeliBuyBtnObj.SetActive(true);
                        HeliLockImg.SetActive(true);
                        if (PlayerPrefs.GetInt("coins") >= Heliprice[SelectedHeli])
                        {
                            HeliBuyBtn.interactable = true;
                        }
                        else
                        {
                            HeliBuyBtn.interactable = false;
                        }
                    }
                    else
                    {
                      UpgradeBtnObj.SetActive(true);
                        HeliPlayBtnObj.SetActive(true);
                        HeliBuyBtnObj.SetActive(false);
                        HeliLockImg.SetActive(false);
                    }
                }
                else if(LevelSelectionPanel.activeInHierarchy)
                {
                    // Same forward step and clamp for the level carousel, which only changes which
                    // level button is shown, not what is unlocked.
                    LevelBtnIndex++;
                    if(LevelBtnIndex >= LevelBtnsObj.Length-1)
                    {
                        LevelBtnIndex = LevelBtnsObj.Length - 1;
                        LevelRightBtn.interactable = false;
                        levelLeftBtn.interactable = true;
                    }
                    else
                    {
                        levelLeftBtn.interactable = true;
                    }
                    changeLevelBtn(LevelBtnIndex);
                }
                #endregion
                break;
            case 10:
                #region Going to Previous Heli
                if (vehicleGunSelpanel.activeInHierarchy)
                {
                    // Steps to the previous heli and clamps at 0, turning off the left arrow
                    // there; owned and locked helis are shown as in case 9.
                    SelectedHeli--;
                    if (SelectedHeli <= 0)
                    {
                        SelectedHeli = 0;
                        LeftBtn.interactable = false;
                        RightBtn.interactable = true;
                    }
                    else
                    {
                        RightBtn.interactable = true;
                    }
                    changeHeli(SelectedHeli);
                    if (PlayerPrefs.GetInt("heli" + SelectedHeli) == 0)
                    {
                        HeliPlayBtnObj.SetActive(false);
                        UpgradeBtnObj.SetActive(false);
                        HeliBuyBtnObj.SetActive(true);
                        HeliLockImg.SetActive(true);
                        if (PlayerPrefs.GetInt("coins") >= Heliprice[SelectedHeli])
                        {
                            HeliBuyBtn.interactable = true;
                        }
                        else
                        {
                            HeliBuyBtn.interactable = false;
                        }
                    }
                    else
                    {
                        UpgradeBtnObj.SetActive(true);
                        HeliPlayBtnObj.SetActive(true);
                        HeliBuyBtnObj.SetActive(false);
                        HeliLockImg.SetActive(false);
                    }
                }
                else if (LevelSelectionPanel.activeInHierarchy)
                {
                    LevelBtnIndex--;
                    if (LevelBtnIndex <= 0)
                    {
                        LevelBtnIndex = 0;
                        levelLeftBtn.interactable = false;
                        LevelRightBtn.interactable = true;
                    }
                    else
                    {
                        LevelRightBtn.interactable = true;
                    }
                    changeLevelBtn(LevelBtnIndex);
                }
                
                #endregion
                break;
            case 11:
                backBtnMethod();
                break;
            case 12:
                // Plays only unlocked levels. SelectedLevel is one-based while cLevel stores the
                // zero-based index, so index 3 gives SelectedLevel 4 and cLevel 3.
                if (LevelBtnIndex <= PlayerPrefs.GetInt("level"))
                {
                    SelectedLevel = LevelBtnIndex+1;
                    PlayerPrefs.SetInt("cLevel", SelectedLevel - 1);
                    LoadingPanel.SetActive(true);
                    StartCoroutine(LoadingDelay(0));
                    lvlnbr.transform.gameObject.SetActive(false);
                    Analytics.CustomEvent("Level is Selected from level selection: " + SelectedLevel);
                }
                break;
            case 13:
                // Confirms the shown heli: saves it as cHeli and turns its saved tier numbers into
                // power values, e.g. a "2stealth" value of 1 reads plyrs[2].stlth[1].values.
                vehicleGunSelpanel.SetActive(false);
                LevelSelectionPanel.SetActive(true);
                PlayerPrefs.SetInt("cHeli", SelectedHeli);
                stealthOfPlayer = plyrs[SelectedHeli].stlth[PlayerPrefs.GetInt(SelectedHeli + "stealth")].values;
                BulletPowerOfPlayer = plyrs[SelectedHeli].bultpwr[PlayerPrefs.GetInt(SelectedHeli + "bulletpower")].values;
                MissilePowerOfPlayer = plyrs[SelectedHeli].mislpwr[PlayerPrefs.GetInt(SelectedHeli + "missilepower")].values;
                break;
            default:
                // Any number without its own case, such as 14, buys the shown heli: its price
                // comes off the coins and "heli" + index is set to 1, then the buttons switch to
                // the owned layout.
                if (PlayerPrefs.GetInt("coins") >= Heliprice[SelectedHeli])
                {
                    HeliBuyBtnObj.SetActive(false);
                    UpgradeBtnObj.SetActive(true);
                    HeliLockImg.SetActive(false);
                    HeliPlayBtnObj.SetActive(true);
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - Heliprice[SelectedHeli]);
                    PlayerPrefs.SetInt("heli" + SelectedHeli, 1);
                    PlayerPrefs.Save();
                }
                break;
            case 15:
                
                break;
            case 16:
                isRewardedVideoWatched = true;
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                Application.OpenURL("http://privacy.example/privacy/index.html");
                break;
            case 20:
                PrivacyImg1.SetActive(false);
                PrivacyImg2.SetActive(true);
                break;
            case 21:
                PrivacyPanelMain.SetActive(false);
                // Both consent buttons close the panel and ask the analytics privacy service for
                // the player's opt-out status.
                DataPrivacy.FetchOptOutStatus(null);
                break;
            case 22:
                PrivacyPanelMain.SetActive(false);
                DataPrivacy.FetchOptOutStatus(null);
                break;
            case 23:
                PrivacyPanelMain.SetActive(false);
                break;
            case 24:
                PrivacyPanelMain.SetActive(true);
                PrivacyImg1.SetActive(true);
                PrivacyImg2.SetActive(false);
                break;
            case 25:
                #region Selecting Heli in Store and Updating it
                // Opens the store for the current heli. Each slider shows the saved tier, and an
                // upgrade button is shown with the next tier's price only while a higher tier
                // exists.
                StorePannel.SetActive(true);
                vehicleGunSelpanel.SetActive(false);
                notEnoughCashPnl.SetActive(false);
                StealthUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "stealth");
                BulletUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "bulletpower");
                MissileUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "missilepower");
                // For example, with four stealth tiers and saved tier 1, the button shows the
                // price of tier 2; at tier 3 the button is hidden.
                if (PlayerPrefs.GetInt(SelectedHeli + "stealth") < plyrs[SelectedHeli].stlth.Length - 1)
                {
                    StealthUpdateBtn.transform.gameObject.SetActive(true);
                    StealthPricetxt.text = plyrs[SelectedHeli].stlth[PlayerPrefs.GetInt(SelectedHeli + "stealth") + 1].price.ToString();
                }
                else
                {
                    StealthUpdateBtn.transform.gameObject.SetActive(false);
                }
                if (PlayerPrefs.GetInt(SelectedHeli + "bulletpower") < plyrs[SelectedHeli].bultpwr.Length - 1)
                {
                    BulletPowerUpdateBtn.transform.gameObject.SetActive(true);
                    BulletPwrPricePxt.text = plyrs[SelectedHeli].bultpwr[PlayerPrefs.GetInt(SelectedHeli + "bulletpower") + 1].price.ToString();
                }
                else
                {
                    BulletPowerUpdateBtn.transform.gameObject.SetActive(false);
                }
                if (PlayerPrefs.GetInt(SelectedHeli + "missilepower") < plyrs[SelectedHeli].mislpwr.Length - 1)
                {
                    MissilePowerUpdateBtn.transform.gameObject.SetActive(true);
                    MissilePwrPriceTxt.text = plyrs[SelectedHeli].mislpwr[PlayerPrefs.GetInt(SelectedHeli + "missilepower") + 1].price.ToString();
                }
                else
                {
                    MissilePowerUpdateBtn.transform.gameObject.SetActive(false);
                }
                #endregion
                break;
            case 26:
                // Buys one stealth tier at the next tier's price, saves it, and then redraws the
                // slider and button as in case 25, hiding the button once the top tier is reached.
                if (PlayerPrefs.GetInt("coins") >= plyrs[SelectedHeli].stlth[PlayerPrefs.GetInt(SelectedHeli + "stealth") + 1].price)
                {
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - plyrs[SelectedHeli].stlth[PlayerPrefs.GetInt(SelectedHeli + "stealth") + 1].price);
                    PlayerPrefs.SetInt(SelectedHeli + "stealth", PlayerPrefs.GetInt(SelectedHeli + "stealth") + 1);
                    PlayerPrefs.Save();
                    StealthUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "stealth");
                    if (PlayerPrefs.GetInt(SelectedHeli + "stealth") < plyrs[SelectedHeli].stlth.Length - 1)
                    {
                        StealthUpdateBtn.transform.gameObject.SetActive(true);
                        StealthPricetxt.text = plyrs[SelectedHeli].stlth[PlayerPrefs.GetInt(SelectedHeli + "stealth") + 1].price.ToString();
                    }
                    else
                    {
                        StealthUpdateBtn.transform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    notEnoughCashPnl.SetActive(true);
                }
                break;
            case 27:
                // Same purchase flow as case 26, for bullet power.
                if (PlayerPrefs.GetInt("coins") >= plyrs[SelectedHeli].bultpwr[PlayerPrefs.GetInt(SelectedHeli + "bulletpower") + 1].price)
                {
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - plyrs[SelectedHeli].bultpwr[PlayerPrefs.GetInt(SelectedHeli + "bulletpower") + 1].price);
                    PlayerPrefs.SetInt(SelectedHeli + "bulletpower", PlayerPrefs.GetInt(SelectedHeli + "bulletpower") + 1);
                    PlayerPrefs.Save();
                    BulletUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "bulletpower");
                    if (PlayerPrefs.GetInt(SelectedHeli + "bulletpower") < plyrs[SelectedHeli].bultpwr.Length - 1)
                    {
                        BulletPowerUpdateBtn.transform.gameObject.SetActive(true);
                        BulletPwrPricePxt.text = plyrs[SelectedHeli].bultpwr[PlayerPrefs.GetInt(SelectedHeli + "bulletpower") + 1].price.ToString();
                    }
                    else
                    {
                        BulletPowerUpdateBtn.transform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    notEnoughCashPnl.SetActive(true);
                }
                break;
            case 28:
                // Same purchase flow as case 26, for missile power.
                if (PlayerPrefs.GetInt("coins") >= plyrs[SelectedHeli].mislpwr[PlayerPrefs.GetInt(SelectedHeli + "missilepower") + 1].price)
                {
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - plyrs[SelectedHeli].mislpwr[PlayerPrefs.GetInt(SelectedHeli + "missilepower") + 1].price);
                    PlayerPrefs.SetInt(SelectedHeli + "missilepower", PlayerPrefs.GetInt(SelectedHeli + "missilepower") + 1);
                    PlayerPrefs.Save();
                    MissileUpdateSlider.value = PlayerPrefs.GetInt(SelectedHeli + "missilepower");
                    if (PlayerPrefs.GetInt(SelectedHeli + "missilepower") < plyrs[SelectedHeli].mislpwr.Length - 1)
                    {
                        MissilePowerUpdateBtn.transform.gameObject.SetActive(true);
                        MissilePwrPriceTxt.text = plyrs[SelectedHeli].mislpwr[PlayerPrefs.GetInt(SelectedHeli + "missilepower") + 1].price.ToString();
                    }
                    else
                    {
                        MissilePowerUpdateBtn.transform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    notEnoughCashPnl.SetActive(true);
                }
                break;
            case 29:
                // Closes the not-enough-coins message and stays in the store.
                notEnoughCashPnl.SetActive(false);
                StorePannel.SetActive(true);
                break;
            case 30:
                // Wipes all saved data, then unlocks levels up to index 4; coins is written twice
                // and the later value, 250000, is the one kept.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("coins", 30000);
                PlayerPrefs.SetInt("level", 4);
                PlayerPrefs.SetInt("coins", 250000);
                break;
            case 31:// BUY missile
                // A missile pack costs 200 coins and adds 10 missiles; with fewer than 200 coins
                // the not-enough-coins message opens instead.
                if(PlayerPrefs.GetInt("coins") >= 200)
                {
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")-200);
                    PlayerPrefs.SetInt("totalmissiles", PlayerPrefs.GetInt("totalmissiles") + 10);
                }
                else
                {
                    notEnoughCashPnl.SetActive(true);
                }
                break;
            case 32:
                break;
            case 100:
                Debug.Log("You entered invalid function number: " + i);
                break;
        }
    }
    /// <summary>
    /// Plays the level currently shown in the carousel; the argument is not used, and SelectedLevel
    /// and cLevel are stored as in case 12.
    /// </summary>
    public void OnLevelSelectionBtnClick(int i)
    {
        soundManager.PlayButtonSound();
        if (LevelBtnIndex <= PlayerPrefs.GetInt("level"))
        {
            SelectedLevel = LevelBtnIndex + 1;
            PlayerPrefs.SetInt("cLevel", SelectedLevel - 1);
            LoadingPanel.SetActive(true);
            StartCoroutine(LoadingDelay(0));
        }
    }
    /// <summary>
    /// After the wait, passes the chosen level and heli on through static fields of
    /// MainMenuManagerNew, then loads the next scene in build order.
    /// </summary>
    IEnumerator LoadingDelay(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        MainMenuManagerNew.SelectedLevel = SelectedLevel;
        MainMenuManagerNew.currentSelectedheli = SelectedHeli;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    /// <summary>
    /// Shows the heli model and spec panel at HeliIndex and hides all others; callers clamp the
    /// index first.
    /// </summary>
    void changeHeli(int HeliIndex)
    {
        for (int i = 0; i < Helis.Length; i++)
        {
            if (i == HeliIndex)
            {
                Helis[i].SetActive(true);
                HeliSpecs[i].SetActive(true);
            }
            else
            {
                Helis[i].SetActive(false);
                HeliSpecs[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows only the level button object at the given index, the same way changeHeli does for
    /// helis.
    /// </summary>
    void changeLevelBtn(int LevelBtnIndx)
    {
        for (int i = 0; i < LevelBtnsObj.Length; i++)
        {
            if (i == LevelBtnIndx)
            {
                LevelBtnsObj[i].SetActive(true);
            }
            else
            {
                LevelBtnsObj[i].SetActive(false);
            }
        }
    }
}
/// <summary>
/// Serializable so each heli's three upgrade tier lists can be edited in the inspector through the
/// plyrs array.
/// </summary>
[System.Serializable]
public class PlayerStore
{
    public Prices[] stlth;
    public Prices[] bultpwr;
    public Prices[] mislpwr;
}
/// <summary>
/// One upgrade tier: values is the stat given when the tier is active, and price is the coin cost
/// of buying this tier.
/// </summary>
[System.Serializable]
public class Prices
{
    public int values;
    public int price;
}
