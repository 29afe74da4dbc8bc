/*
 * Runs one level of a helicopter mission. Awake reads the level and helicopter chosen in the
 * static fields of MainMenuManagerNew, turns on the matching level and helicopter, and removes the
 * others. Start counts targets by tag, builds the mission message and target labels, and lays out
 * the fire buttons. While the state is GamePlay, each Update refreshes the health, target and ammo
 * readouts. Update then turns the isGameOver, IsGamePause and isGameComplete flags into one-way
 * state changes that settle money in PlayerPrefs and open the result panels after a delay. UI
 * buttons reach it through OnBtnClick and the press/release movement methods, which set flags on
 * HeliController and HeliWeapons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
/// <summary>
/// Expects ValuesSettingScript on the same GameObject, and one object each tagged Player and
/// MainCamera in the scene.
/// </summary>
public class GameManager : MonoBehaviour {
	/// <summary>
	/// Start sets GameStarting. Button 11 moves the state to GamePlay, and Update moves it from
	/// GamePlay to GamePause, GameFail or GameComplete. Buttons 5 and 13 return to GamePlay from a
	/// pause.
	/// </summary>
	public enum GameState
	{
	   GamePause,
	   GameFail,
	   GameComplete,
	   GamePlay,
	   GameStarting

	}
	/// <summary>
	/// Set only for level 19. On other levels it stays null when Start copies it into the target
	/// label list.
	/// </summary>
	private string customEnemyname;
	public GameState CurrentGameState;
	/// <summary>
	/// The inspector value is used only when no level was selected (SelectedLevel is 0). Awake then
	/// overwrites it with SelectedLevel.
	/// </summary>
	public int CurrentLvl;
	public int CurrentHeli;
    [HideInInspector]
    public bool isGameOver;
    [HideInInspector]
	public bool isGameComplete;
	[HideInInspector]
	public bool IsGamePause;
	public Image FlareLoadingImg;
	public Image NitroRefillImg;
	HeliController heliController;
    HeliWeapons heliWeapons;
    public GameObject MessagePanel;
    public GameObject GamePlayePanel;
    public GameObject GameFailPanel;
    public GameObject GameCompletePanel;
    public GameObject GamePausePanel;
    public GameObject Watch_Video_Panel;
    public GameObject flares;
    public GameObject MissileAlertImg;
    public GameObject LoadingImg;
	public GameObject RewardedAdsShowPanel;
	public GameObject InstructionsPanel;
    public GameObject RemainingChkPts;
    public GameObject targetWaitTimerbar;
    /// <summary>
    /// Indexed by level number minus one, so level 1 is element 0. The selected level is activated
    /// in Awake, and every other element is destroyed 0.7 seconds later.
    /// </summary>
    public GameObject[] levels;
	/// <summary>
	/// Indexed by MainMenuManagerNew.currentSelectedheli. Every other helicopter is deactivated and
	/// destroyed in Awake, before Start searches for the Player tag.
	/// </summary>
	public GameObject[] Helis;
    public GameObject Environment;
    public GameObject SettingPanel;
    public GameObject BulletFireBtnObject, BombFireBtnObject;
    /// <summary>
    /// One spawn pose per level, indexed by level number minus one. It sets both the helicopter
    /// position and the camera and helicopter rotation.
    /// </summary>
    public GameObject[] PlayerPosition;
    public int[] RewardDollor;
    public GameObject NitroButton;
    public GameObject GameCompleteButton;
    public GameObject TargetTextsActObj;
    public GameObject FastMissileBtn, MediumMissileBtn, SlowMissileBtn;
    public GameObject Rings;
    public GameObject EmergencyRepairBtn; // Emergency Repair Button
    public GameObject BuyMissileArrow, RepairArrow;
    public Slider playerHealthSlider;
	public Slider UpDownSlider, LeftRightSlider;
    public Button RewardedBtn;

   

    ValuesSettingScript valuesSettingScript;
    SoundManager soundManager;
    GameObject MyPlayer, MyCamera;
	/// <summary>
	/// Filled per level by SettingEnemiesCounter. A total of zero hides that target type, and it
	/// also makes the matching count check in Update's completion test pass trivially.
	/// </summary>
	public int totalTanks,totalCheckPosts, TotalEnemis,TotalWarships, TotalEnemiesHeli, TotalAntinas,TotalTrucks, TotalTurrets;
    [HideInInspector]
    public int TargetsCounter;
    [HideInInspector]
    public int RequiredSupples;
    [HideInInspector]
    public int TotalAllies;
    [HideInInspector]
    public int GrandTotalAllies;
    [HideInInspector]
    public int MinimumAlliesReachTarget;
    public Text TanksTxt,enemiesTxt,checkpostsTxt,warshipsTxt,EnemyHeliTxt,AntinasTxt,TrucksTxt,TurretsTxt,AlliesTxt,messageTxt,CurrentLevelTxt, RewardGoldTxt,DestroyRewardTxtLevComp,AmmoCostTxt,TotalLevelRewardCompleteTxt;
	public Text CurrentBulletsTxt, RemainingFastMissilesTxt, RemainingMediumMissilesTxt, RemainingSlowMissilesTxt, RemainingBombsTxt, PlayerSpeedTxt;
	public Text RemainingCheckPointsTxt, TotalGoldGameCmpltTxt, TotalDollorGameCmpltTxt, TotalRewardGameCompleteTxt,destroyRewardTxt, DestroyRewardGameOverTxt,AmmoCostGameOvrTxt,TotalLevelRewardFailTxt, TotalGoldGameOvrTxt,TotalDollorGameOvrTxt, TotalGoldGamePauseTxt,TotalDollorGamePauseTxt;
    public Text EmergencyRepairTxt;
    /// <summary>
    /// CurrentRing is the index of the ring child in Rings that is active now. ChangeActiveRing
    /// advances it.
    /// </summary>
    public int TempGold, CurrentRing;
    [HideInInspector]
    public int TempSlowMissile, TempMediumMissile, TempFastMissile, IndexToActivateTxt;
    string RequiredChkPtsString, RequiredSupplesString;
    /// <summary>
    /// Parallel arrays. Slot k holds a label and the code that CalculatedTargetsStringToShow uses
    /// for that slot. Start fills the slots in a fixed order, and IndexToActivateTxt counts them.
    /// For example, a level with only tanks gives TargetName[0] = "Tanks", IndexToDisplayTxt[0] = 2
    /// and a count of 1. Unfilled slots keep a null name and code 0.
    /// </summary>
    string[] TargetName = new string[15];
    int[] IndexToDisplayTxt = new int[15];
	public string MissionMessage, str;
    bool shouldTargets, ShouldSupplies;
    [HideInInspector]
    public bool IsFlareLoading, IsAdsFor1Time, adsSkip, ShouldUpdate, isRewardedVideoWatched, IsDestroyRewardAnim;
	/// <summary>
	/// Next free layout slot while Start packs the active fire buttons. After packing it equals the
	/// number of buttons placed, less one if the slow missile button is active.
	/// </summary>
	public int FireBtnsIndex;
    /// <summary>
    /// Original world positions of the bullet, bomb, medium, fast and slow buttons, in that order,
    /// captured before any button moves. rt supplies the anchors for the same slot numbers.
    /// </summary>
    Vector3[] FireBtnsPositions = new Vector3[5];
    public RectTransform[] rt = new RectTransform[5];
    /// <summary>
    /// Prices are deducted from the integer stored under the "dollor" PlayerPrefs key by buttons
    /// 24, 25 and 26.
    /// </summary>
    public int FastMissileprice = 200;
    public int MediumMissilePrice = 400;
    public int SlowMissilePrice = 600;
    /// <summary>
    /// A SelectedLevel of 0 means nothing was chosen before this scene loaded. The inspector
    /// CurrentLvl and CurrentHeli are then written back as the selection, and everything below
    /// indexes by that selection.
    /// </summary>
    void Awake(){
		FireBtnsIndex = 0;
		if (MainMenuManagerNew.SelectedLevel == 0) {
			MainMenuManagerNew.SelectedLevel = CurrentLvl;
			MainMenuManagerNew.currentSelectedheli = CurrentHeli;
		}
		valuesSettingScript = gameObject.GetComponent<ValuesSettingScript>();
		CurrentLvl = MainMenuManagerNew.SelectedLevel;
		// Only the selected level is activated here. The others are destroyed later in
		// DestroyInactiveLevels.
		for (int i = 0; i < levels.Length; i++) {

			if (MainMenuManagerNew.SelectedLevel - 1 == i) {
				levels[i].SetActive(true);
			} 

		}
		MyCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		// The helicopter that is kept is placed at the level's spawn pose, and the camera takes
		// the same rotation. Each other helicopter is destroyed so that only one object can carry
		// the Player tag.
		for(int j = 0; j < Helis.Length; j++){
			if (MainMenuManagerNew.currentSelectedheli == j) {
				Helis [j].SetActive (true);
				Helis [j].transform.position = PlayerPosition [MainMenuManagerNew.SelectedLevel - 1].transform.position;
				MyCamera.transform.rotation = PlayerPosition [MainMenuManagerNew.SelectedLevel - 1].transform.rotation;
				Helis [j].transform.rotation = PlayerPosition [MainMenuManagerNew.SelectedLevel - 1].transform.rotation;
			} else {
				Helis [j].SetActive (false);
				Destroy (Helis [j]);
			}
		}
		ShouldSupplies = false;
		shouldTargets = false;
		// FindGameObjectsWithTag returns only active objects, so this count has to come after the
		// selected level is activated above.
		TargetsCounter = GameObject.FindGameObjectsWithTag ("target").Length;
		Environment.SetActive (true);
		// Invoked after a delay rather than called here, so the unused levels are still present
		// during this frame and Start.
		Invoke ("DestroyInactiveLevels", .7f);

	}
	/// <summary>
	/// Destroys every level except the selected one. With no valid selection, every element is
	/// destroyed.
	/// </summary>
	void DestroyInactiveLevels(){
		for (int i = 0; i < levels.Length; i++) {
			if (MainMenuManagerNew.SelectedLevel - 1 != i) {
				Destroy(levels[i]);
			} 

		}
	}
	void Start(){
        // These positions must be read before the packing code below moves any button. Otherwise
        // the slot positions would already be shifted.
        FireBtnsPositions[0] = BulletFireBtnObject.transform.position;
        FireBtnsPositions[1] = BombFireBtnObject.transform.position;
        FireBtnsPositions[2] = MediumMissileBtn.transform.position;
        FireBtnsPositions[3] = FastMissileBtn.transform.position;
        FireBtnsPositions[4] = SlowMissileBtn.transform.position;
        // Runs before SettingEnemiesCounter and the label list, because the allies slot depends on
        // TotalAllies.
        CountAllies();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time.timeScale carries over between scene loads, and the pause paths leave it at 0.
		// Restart (button 2) reloads without resetting it, so it is reset here.
		Time.timeScale = 1f;
		CurrentGameState = GameState.GameStarting;
		MyPlayer = GameObject.FindGameObjectWithTag ("Player");
		heliController = MyPlayer.GetComponent<HeliController>();
		// The weapons component is expected on a child named "HeliWeapons" under the player's
		// first child. A different hierarchy makes this lookup fail.
		heliWeapons =  MyPlayer.transform.GetChild(0).transform.Find("HeliWeapons").transform.GetComponent<HeliWeapons>();
		MessagePanel.SetActive (true);
		GamePlayePanel.SetActive (false);
        GamePausePanel.SetActive (false);
		GameFailPanel.SetActive (false);
		GameCompletePanel.SetActive (false);
        MissileAlertImg.SetActive (false);
		LoadingImg.SetActive (false);
		RewardedAdsShowPanel.SetActive (false);
        SettingPanel.SetActive (false);
        Watch_Video_Panel.SetActive (false);
        BuyMissileArrow.SetActive (false);
        RepairArrow.SetActive (false);
        // Health at start sets the slider maximum. Update then feeds the current health into the
        // same slider.
        playerHealthSlider.maxValue = valuesSettingScript.GetPlayerHealth ();
        EmergencyRepairTxt.text = PlayerPrefs.GetInt ("repair").ToString();
        // Must run before MissionMessages and the label list below, since both read the totals it
        // sets.
        SettingEnemiesCounter ();
        messageTxt.text = MissionMessages (MainMenuManagerNew.SelectedLevel);
		// Allies are checked first, so when present they always take slot 0 and are the only label
		// colored green.
		if (TotalAllies > 0) {
			TargetName [IndexToActivateTxt] = "Allies";
			IndexToDisplayTxt [IndexToActivateTxt] = 0;
			TargetTextsActObj.transform.GetChild(IndexToActivateTxt).transform.GetChild(0).GetComponent<Text>().color = Color.green;
			IndexToActivateTxt++;
		}
		if (totalCheckPosts > 0) {
			TargetName [IndexToActivateTxt] = "Watch Tower";
			IndexToDisplayTxt [IndexToActivateTxt] = 1;
			IndexToActivateTxt++;
		} 
		if (totalTanks > 0) {
			TargetName [IndexToActivateTxt] = "Tanks";
			IndexToDisplayTxt [IndexToActivateTxt] = 2;
			IndexToActivateTxt++;
		}
        //Added for custom Enemies
        if (TotalEnemis > 0) {
			// Slot code 3 reads getNumberOfEnemis against TotalEnemis. Its label is
			// customEnemyname, which is "Oil Rig" on level 19.
			TargetName [IndexToActivateTxt] = customEnemyname;
			IndexToDisplayTxt [IndexToActivateTxt] = 3;
			IndexToActivateTxt++;
		} 
		if (TotalEnemiesHeli > 0) {
			TargetName [IndexToActivateTxt] = "Chopers";
			IndexToDisplayTxt [IndexToActivateTxt] = 4;
			IndexToActivateTxt++;
		}
		if (TotalWarships > 0) {
			TargetName [IndexToActivateTxt] = "Warships";
			// Warships use code 9, while antennas, trucks and turrets use 5, 6 and 7.
			IndexToDisplayTxt [IndexToActivateTxt] = 9;
			IndexToActivateTxt++;
		} 
		if (TotalAntinas > 0) {
			TargetName [IndexToActivateTxt] = "Antennas";
			IndexToDisplayTxt [IndexToActivateTxt] = 5;
			IndexToActivateTxt++;
		}
		if (TotalTrucks > 0) {
			TargetName [IndexToActivateTxt] = "Trucks";
			IndexToDisplayTxt [IndexToActivateTxt] = 6;
			IndexToActivateTxt++;
		}
		if (TotalTurrets > 0) {
			TargetName [IndexToActivateTxt] = "Turrets";
			IndexToDisplayTxt [IndexToActivateTxt] = 7;
			IndexToActivateTxt++;
		}
		if (RequiredSupples > 0) {
			TargetName [IndexToActivateTxt] = "Mission Plan";
			IndexToDisplayTxt [IndexToActivateTxt] = 8;
			IndexToActivateTxt++;
		}

		// Shows exactly the first IndexToActivateTxt children of TargetTextsActObj and hides the
		// rest.
		for (int i = 0; i < TargetTextsActObj.transform.childCount; i++) {
			if(i < IndexToActivateTxt)
				TargetTextsActObj.transform.GetChild (i).transform.gameObject.SetActive(true);
			else
				TargetTextsActObj.transform.GetChild (i).transform.gameObject.SetActive(false);
		} 
        soundManager = FindObjectOfType<SoundManager>();
        CurrentLevelTxt.text = "Level: " + MainMenuManagerNew.SelectedLevel;
		TempGold = 0;
		IsFlareLoading = false;
		IsAdsFor1Time = false;
		adsSkip = false;
		ShouldUpdate = true;
		isRewardedVideoWatched = false;
        targetWaitTimerbar.transform.GetChild(0).transform.gameObject.SetActive(false);
        destroyRewardTxt.text = 0 + string.Empty;
		// RemainingChkPts is hidden on both branches. The branch only decides whether the supplies
		// string is refreshed in Update.
		if (TargetsCounter > 0 || RequiredSupples > 0) {
			RemainingChkPts.SetActive (false);
			if (RequiredSupples > 0) {
				ShouldSupplies = true;
			}
		} else {
			RemainingChkPts.SetActive (false);
		}
		// A fire button is shown only when the helicopter has pivots for that weapon.
		if (heliWeapons.FireBulletsPivot.Length > 0) {
			BulletFireBtnObject.SetActive(true);
		} else {
			BulletFireBtnObject.SetActive(false);
		}
		if (heliWeapons.FireBombPivot.Length > 0) {
			BombFireBtnObject.SetActive(true);
		} else {
			BombFireBtnObject.SetActive(false);
		}
		if (heliWeapons.FireStingMissilePivot.Length > 0) {
            if (heliWeapons.IsFastMissile)
            {
                FastMissileBtn.SetActive(true);
            }
            else
            {
                FastMissileBtn.SetActive(false);
                // A missile type this helicopter lacks gets zero rockets. The snapshot at the end
                // of Start and the buy-missile arrow checks then ignore it.
                heliWeapons.RocketsFast = 0;
            }
            if (heliWeapons.IsMidiumMissile)
            {
                MediumMissileBtn.SetActive(true);
            }
            else
            {
                MediumMissileBtn.SetActive(false);
                heliWeapons.RocketsMedium = 0;
            }
            if (heliWeapons.IsSlowMissile)
            {
                SlowMissileBtn.SetActive(true);
            }
            else
            {
                SlowMissileBtn.SetActive(false);
                heliWeapons.RocketsSlow = 0;
            }
		} else {
            FastMissileBtn.SetActive(false);
            MediumMissileBtn.SetActive(false);
            SlowMissileBtn.SetActive(false);
        }
        // Each active button takes the next slot's anchors and position, in the order bullet,
        // bomb, medium, fast, slow. For example, with no bullet button the bomb button moves to
        // slot 0, the bullet button's old spot, and the medium button moves to slot 1.
        if (BulletFireBtnObject.activeSelf)
        {
            BulletFireBtnObject.transform.GetComponent<RectTransform>().anchorMin = rt[FireBtnsIndex].anchorMin;
            BulletFireBtnObject.transform.GetComponent<RectTransform>().anchorMax = rt[FireBtnsIndex].anchorMax;
            BulletFireBtnObject.transform.position = FireBtnsPositions[FireBtnsIndex];
            FireBtnsIndex++;
        }
        if (BombFireBtnObject.activeSelf)
        {
            BombFireBtnObject.transform.GetComponent<RectTransform>().anchorMin = rt[FireBtnsIndex].anchorMin;
            BombFireBtnObject.transform.GetComponent<RectTransform>().anchorMax = rt[FireBtnsIndex].anchorMax;
            BombFireBtnObject.transform.position = FireBtnsPositions[FireBtnsIndex];
            FireBtnsIndex++;
        }
        if (MediumMissileBtn.activeSelf)
        {
            MediumMissileBtn.transform.GetComponent<RectTransform>().anchorMin = rt[FireBtnsIndex].anchorMin;
            MediumMissileBtn.transform.GetComponent<RectTransform>().anchorMax = rt[FireBtnsIndex].anchorMax;
            MediumMissileBtn.transform.position = FireBtnsPositions[FireBtnsIndex];
            FireBtnsIndex++;
        }
        if (FastMissileBtn.activeSelf)
        {
            FastMissileBtn.transform.GetComponent<RectTransform>().anchorMin = rt[FireBtnsIndex].anchorMin;
            FastMissileBtn.transform.GetComponent<RectTransform>().anchorMax = rt[FireBtnsIndex].anchorMax;
            FastMissileBtn.transform.position = FireBtnsPositions[FireBtnsIndex];
            FireBtnsIndex++;
        }
        // The last button in the order does not advance the index, since no button follows it.
        if (SlowMissileBtn.activeSelf)
        {
            SlowMissileBtn.transform.GetComponent<RectTransform>().anchorMin = rt[FireBtnsIndex].anchorMin;
            SlowMissileBtn.transform.GetComponent<RectTransform>().anchorMax = rt[FireBtnsIndex].anchorMax;
            SlowMissileBtn.transform.position = FireBtnsPositions[FireBtnsIndex];
        }
        if (heliController.HaveNitroBtn) {
			NitroButton.SetActive (true);
		} else {
			NitroButton.SetActive (false);
		}
		// Nitro starts full: the remaining boost time equals the full boost time, which matches an
		// initially full refill image.
		NitroBoostDaltaTime = heliController.NitroBoostTime;
        TempMediumMissile = heliWeapons.RocketsMedium;
        TempFastMissile = heliWeapons.RocketsFast;
        TempSlowMissile = heliWeapons.RocketsSlow;
   }
    void CountAllies() {
        GrandTotalAllies = valuesSettingScript.getNumberOfAllies();
        TotalAllies = GrandTotalAllies;
    }
    /// <summary>
    /// Sets target totals per level, either by counting tagged objects or with fixed numbers.
    /// Fields for levels that assign nothing keep their inspector values.
    /// </summary>
    void SettingEnemiesCounter(){
		switch (MainMenuManagerNew.SelectedLevel) {
		case 1:
                // In the scene named "GamePlayTutorial", level 1 uses fixed totals instead of tag
                // counts.
                if(SceneManager.GetActiveScene().name != "GamePlayTutorial")
                    totalCheckPosts = GameObject.FindGameObjectsWithTag("watchtower").Length;
                else
                {
                    totalCheckPosts = 3;
                    totalTanks = 5;
                    TotalWarships = 1;
                    TotalEnemiesHeli = 1;
                }
			break;
		case 2:
                totalCheckPosts = GameObject.FindGameObjectsWithTag("watchtower").Length;
                totalTanks = GameObject.FindGameObjectsWithTag ("tank").Length;
			    TotalWarships = GameObject.FindGameObjectsWithTag ("warship").Length;
			break;
		case 3:
			TotalWarships = GameObject.FindGameObjectsWithTag ("warship").Length;
			break;
		case 4:
                // Levels 4, 7 and 18 use fixed totals rather than counting objects in the scene.
                TotalWarships = 5;
			break;
        case 5:
                TotalTrucks = GameObject.FindGameObjectsWithTag("truck").Length;
                break;
		case 6:
			RequiredSupples = GameObject.FindGameObjectsWithTag ("supplies").Length;
			break;
		case 7:
                totalTanks = 15;
			break;
		case 8:
				totalCheckPosts = GameObject.FindGameObjectsWithTag ("watchtower").Length;
				TotalTurrets = GameObject.FindGameObjectsWithTag ("turret").Length;
				totalTanks = GameObject.FindGameObjectsWithTag ("tank").Length;
				TotalEnemiesHeli = GameObject.FindGameObjectsWithTag ("enemyheli").Length;
			break;
		case 9:
                TotalEnemiesHeli = GameObject.FindGameObjectsWithTag ("enemyheli").Length;
                TotalWarships = GameObject.FindGameObjectsWithTag ("warship").Length;
			break;
		case 10:
                TotalEnemiesHeli = GameObject.FindGameObjectsWithTag ("enemyheli").Length;
                TotalWarships = GameObject.FindGameObjectsWithTag ("warship").Length;
			break;
		case 11:
                break;
		case 12:
                totalTanks = GameObject.FindGameObjectsWithTag ("tank").Length;
			break;
        case 13:
                TotalAntinas = GameObject.FindGameObjectsWithTag("antenna").Length;
                break;
        case 14:
			break;
		case 15:
			break;
            case 16:
                TotalTrucks = GameObject.FindGameObjectsWithTag("truck").Length;
                break;
            case 17:
	                MinimumAlliesReachTarget = 4;
	        		break;
        case 18:
                TotalWarships = 12;
			break;
		case 19:
			customEnemyname = "Oil Rig";
			    TotalEnemis = GameObject.FindGameObjectsWithTag ("enemy").Length;
			break;
        case 20:

			break;
        case 21:

			break;
        case 22:

			break;
		}
	}

	/// <summary>
	/// Mirrors the pause branch of Update and switches the state to GamePause directly. Update's
	/// IsGamePause branch then skips, because the state is no longer GamePlay.
	/// </summary>
	void OnApplicationPause(){
		if (CurrentGameState == GameState.GamePlay) {
            IsGamePause = true;
            CurrentGameState = GameState.GamePause;
			soundManager.PlayHeliAlarmSound (false);
			GamePausePanel.SetActive (true);
			TotalGoldGamePauseTxt.text = PlayerPrefs.GetInt ("gold").ToString();
			TotalDollorGamePauseTxt.text = PlayerPrefs.GetInt ("dollor").ToString();
			Time.timeScale = 0f;
			disableAllObjecs ();
			Analytics.CustomEvent ("LevelPause: "+ MainMenuManagerNew.SelectedLevel);		
		}
	}
    /// <summary>
    /// Returns "count/total" for a slot code. Most codes pair a ValuesSettingScript counter with a
    /// stored total, so 3 tanks against totalTanks 5 gives "3/5". Code 0 gives remaining allies
    /// over the starting allies, code 8 returns the supplies string, and any other code returns an
    /// empty string.
    /// </summary>
    string CalculatedTargetsStringToShow(int indexNumber)
    {
        string StrToReturn = string.Empty;
		switch (indexNumber) {
		case 0:
			StrToReturn = TotalAllies + "/" + GrandTotalAllies;
			break;
		case 1:
			StrToReturn = valuesSettingScript.getNumberOfCheckPosts ()+"/"+totalCheckPosts;
			break;
		case 2:
			StrToReturn = valuesSettingScript.getNumberOfTanks ()+"/"+totalTanks;
			break;
		case 3:
			StrToReturn = valuesSettingScript.getNumberOfEnemis ()+"/" + TotalEnemis;
			break;
		case 4:
			StrToReturn = valuesSettingScript.GetNumberOfEnemyHeli ()+ "/" + TotalEnemiesHeli;
			break;	
		case 5:
			StrToReturn = valuesSettingScript.getnumberOfAntinas () + "/" + TotalAntinas;
			break;
		case 6:
			StrToReturn = valuesSettingScript.getNumberOfTrucks ()+ "/" + TotalTrucks;
			break;
		case 7:
			StrToReturn = valuesSettingScript.getNumberOfTurrets () + "/" + TotalTurrets;
			break;
		case 8:
			StrToReturn = RequiredSupplesString;
			break;
        case 9:
			StrToReturn = valuesSettingScript.getNumberOfWarships () + "/" + TotalWarships;
			break;
		}
		return StrToReturn;
    }

    void LateUpdate()
    {
        // Shows the repair arrow below 75% health and hides it otherwise. The activeSelf checks
        // avoid calling SetActive every frame.
        if (valuesSettingScript.GetHealthPercentage () < 75)
        {
            if (!RepairArrow.activeSelf)
            {
                RepairArrow.SetActive (true);
            }
        }
        else if (RepairArrow.activeSelf)
        {
            RepairArrow.SetActive (false);
        }
    }
    void Update(){

        if (CurrentGameState == GameState.GamePlay) {
			playerHealthSlider.value =  valuesSettingScript.GetPlayerHealth();
			// When this flag is raised, health is refilled to the selected helicopter's value in
			// PlyrHealth. IsAdsFor1Time is also set, so the revive offer below is made at most
			// once per level.
			if (isRewardedVideoWatched) {
				isRewardedVideoWatched = false;
				valuesSettingScript.PlayerHealth = valuesSettingScript.PlyrHealth[MainMenuManagerNew.currentSelectedheli];
				soundManager.PlayHeliAlarmSound (false);
				IsAdsFor1Time = true;
			}
			if (valuesSettingScript.GetPlayerHealth () <= 0) {
				// At zero health, a revive ad is offered only if one is ready, the player has not
				// declined (adsSkip), and no revive was used yet. Setting IsGamePause lets the
				// pause branch below, in this same frame, freeze time. Otherwise the helicopter
				// explodes and the level fails.
				if (AdsController.Instance.IsUnityRewardedVideoReady () && !adsSkip && !IsAdsFor1Time) {
					if (!RewardedAdsShowPanel.activeInHierarchy) { 
								RewardedAdsShowPanel.SetActive (true);
								IsGamePause = true;
					}
				} else {
					heliController.ExplodeTheHeli ();
					isGameOver = true;
				}
			} else if (GrandTotalAllies > 0) {
				if (CurrentLvl == 17) {
					if (TotalAllies < 4) {
						isGameOver = true;
						adsSkip = true;
					}
				} else {
					if (TotalAllies <= 0) {
						isGameOver = true;
						adsSkip = true;
					}
				} 
			}
			// Each text field reads a fixed slot of the label arrays that Start filled.
			AlliesTxt.text = TargetName[0] + ": "+ CalculatedTargetsStringToShow(IndexToDisplayTxt[0]);
			checkpostsTxt.text = TargetName[1] + ": "+ CalculatedTargetsStringToShow(IndexToDisplayTxt[1]);
			TanksTxt.text = TargetName[2] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[2]);
			enemiesTxt.text = TargetName[3] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[3]);
			EnemyHeliTxt.text = TargetName[4] + ": "+ CalculatedTargetsStringToShow(IndexToDisplayTxt[4]);
			warshipsTxt.text = TargetName[5] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[5]);
			AntinasTxt.text = TargetName[6] + ": " + CalculatedTargetsStringToShow(IndexToDisplayTxt[6]);
			TrucksTxt.text = TargetName[7] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[7]);
			TurretsTxt.text = TargetName[8] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[8]);
			RemainingCheckPointsTxt.text = TargetName[9] + ": "+CalculatedTargetsStringToShow(IndexToDisplayTxt[9]);
			// Plays the reward pop with Animator state 1. toggleAnimation resets it to 0 one
			// second later, measured in scaled time.
			if (IsDestroyRewardAnim) {
				destroyRewardTxt.text = valuesSettingScript.getDestroyReward ().ToString ();
				destroyRewardTxt.transform.gameObject.GetComponent<Animator> ().SetInteger ("state", 1);
				Invoke ("toggleAnimation", 1);
				IsDestroyRewardAnim = false;
			}
			if (shouldTargets) {
				RequiredChkPtsString = "Remaining Checkpoints: " + TargetsCounter;
			} 
			if (ShouldSupplies) {
				RequiredSupplesString = string.Empty + RequiredSupples;
			} 
			// RequiredChkPtsString stays null unless shouldTargets is raised. The line then shows
			// only the supplies count.
			RemainingCheckPointsTxt.text = RequiredChkPtsString + RequiredSupplesString;

			// The complete button appears only outside levels 11, 12 and 15, and only when every
			// destroyed counter has reached its total, checkpoints and supplies are both at zero
			// or less, and no allies minimum is set. For example, on level 2 with 3 watchtowers, 4
			// tanks and 2 warships, it appears at counts 3, 4 and 2. The level completes only when
			// button 19 is pressed.
			if (CurrentLvl != 11 && CurrentLvl != 12 && CurrentLvl != 15 && ValuesSettingScript.instance.getNumberOfTanks () >= totalTanks && ValuesSettingScript.instance.getNumberOfEnemis () >= TotalEnemis && ValuesSettingScript.instance.getNumberOfCheckPosts () >= totalCheckPosts && ValuesSettingScript.instance.getNumberOfWarships () >= TotalWarships && ValuesSettingScript.instance.GetNumberOfEnemyHeli () >= TotalEnemiesHeli && TargetsCounter <= 0 && RequiredSupples <= 0 && ValuesSettingScript.instance.getnumberOfAntinas () >= TotalAntinas && ValuesSettingScript.instance.getNumberOfTrucks () >= TotalTrucks && ValuesSettingScript.instance.getNumberOfTurrets () >= TotalTurrets && MinimumAlliesReachTarget <= 0) {
                GameCompleteButton.SetActive (true);
            }
			CurrentBulletsTxt.text = heliWeapons.Bullets.ToString ();
			RemainingFastMissilesTxt.text = heliWeapons.RocketsFast.ToString ();
			RemainingMediumMissilesTxt.text = heliWeapons.RocketsMedium.ToString ();
			RemainingSlowMissilesTxt.text = heliWeapons.RocketsSlow.ToString ();
			RemainingBombsTxt.text = heliWeapons.TotalBombs.ToString ();
			// Lerps toward 1.5 rather than 1, so the fill actually reaches 1 and loading ends.
			// With a rate of 0.2 per second, the remaining gap shrinks to a third after about 5.5
			// seconds, when the value reaches 1.
			if (IsFlareLoading) {
				FlareLoadingValue = Mathf.Lerp (FlareLoadingValue, 1.5f, Time.deltaTime * .2f);
				FlareLoadingImg.fillAmount = FlareLoadingValue;
				if (FlareLoadingValue >= 1f) {
					IsFlareLoading = false;
				}
			}
		}
		if (isGameOver) {
			// Of these conditions, only CurrentGameState == GamePlay matters. Switching to
			// GameFail makes this block run once.
			if (CurrentGameState != GameState.GameComplete && CurrentGameState != GameState.GameFail && CurrentGameState != GameState.GamePause && CurrentGameState != GameState.GameStarting && CurrentGameState == GameState.GamePlay) {
                CurrentGameState = GameState.GameFail;
                disableAllObjecs ();
                soundManager.PlayHeliAlarmSound (false);
				float tempDestroyReward = valuesSettingScript.getDestroyReward ();
				// New balance is the saved dollars plus the destroy reward minus the ammo cost,
				// clamped at zero. For example, 500 + 120 - 300 saves 320, while 100 + 50 - 300
				// saves 0. GameFailLevelReward keeps the unclamped net for the fail panel.
				tempDestroyReward = tempDestroyReward - ValuesSettingScript.instance.GetTotalAmmoCost ();
				GameFailLevelReward = valuesSettingScript.getDestroyReward () - ValuesSettingScript.instance.GetTotalAmmoCost ();
				tempDestroyReward += PlayerPrefs.GetInt ("dollor");
				if (tempDestroyReward <= 0) {
					tempDestroyReward = 0;
				}
				PlayerPrefs.SetInt ("dollor", (int)tempDestroyReward);
				Analytics.CustomEvent ("Game Failed: " + MainMenuManagerNew.SelectedLevel);
				// Time is not frozen on failure, so this Invoke fires two seconds later.
				Invoke ("GameOverMethod", 2);
			}
		}
		// Reached from button 1, a revive offer, or a missing purchase. The pause is applied only
		// if the state is GamePlay in that frame.
		if (IsGamePause) {
			if (CurrentGameState != GameState.GameComplete && CurrentGameState != GameState.GameFail && CurrentGameState != GameState.GamePause && CurrentGameState != GameState.GameStarting && CurrentGameState == GameState.GamePlay) {
				CurrentGameState = GameState.GamePause;
				soundManager.PlayHeliAlarmSound (false);
				GamePausePanel.SetActive (true);
				TotalGoldGamePauseTxt.text = PlayerPrefs.GetInt ("gold").ToString();
				TotalDollorGamePauseTxt.text = PlayerPrefs.GetInt ("dollor").ToString();
				Time.timeScale = 0f;
				disableAllObjecs ();
           
				Analytics.CustomEvent ("LevelPause: "+ MainMenuManagerNew.SelectedLevel);
			}
		}
		if(isGameComplete){
			if (CurrentGameState != GameState.GameComplete && CurrentGameState != GameState.GameFail && CurrentGameState != GameState.GamePause && CurrentGameState != GameState.GameStarting && CurrentGameState == GameState.GamePlay) {
				CurrentGameState = GameState.GameComplete;
				soundManager.PlayHeliAlarmSound (false);
				// In scene build index 3, the state still becomes GameComplete, but no unlock,
				// payout or result panel follows.
				if (SceneManager.GetActiveScene ().buildIndex != 3) {
					// The next level unlocks only when the finished level equals the stored unlock
					// value. Replaying an earlier level unlocks nothing.
					if (PlayerPrefs.GetInt ("unlockLevels") == MainMenuManagerNew.SelectedLevel) {
						PlayerPrefs.SetInt ("unlockLevels", PlayerPrefs.GetInt ("unlockLevels") + 1);
					}
					disableAllObjecs ();
					// Example: saved 1000, LevelReward 500, destroy reward 200 and ammo cost 300
					// give 1400. The figure is clamped at zero and truncated to an int when
					// stored.
					float tempdollor = PlayerPrefs.GetInt ("dollor")  + MainMenuManagerNew.LevelReward + ValuesSettingScript.instance.getDestroyReward () - ValuesSettingScript.instance.GetTotalAmmoCost ();
					GameCompleteLevelReward = MainMenuManagerNew.LevelReward + ValuesSettingScript.instance.getDestroyReward () - ValuesSettingScript.instance.GetTotalAmmoCost ();
					if (tempdollor <= 0) {
						tempdollor = 0;
					}
					PlayerPrefs.SetInt ("dollor", (int)tempdollor);
					PlayerPrefs.Save ();
					// Posts the whole saved dollar balance to the leaderboard, not just this
					// level's reward.
					LeaderBoard.Instance.postLeaderboardScore (PlayerPrefs.GetInt ("dollor"));
					Analytics.CustomEvent ("Level Complete: "+ MainMenuManagerNew.SelectedLevel);
					Invoke ("GameCompletemethod", 2);

					// For helicopters 8 and 14, a "trial" counter holding 1 or 2 goes up by one
					// per completed level. When it reaches 3, the helicopter's "isLocked" key is
					// set to "yes" and both current helicopter keys are reset to 0. A counter of
					// 0, or of 3 or more, is left alone.
					if (MainMenuManagerNew.currentSelectedheli == 8) {
						if (PlayerPrefs.GetInt ("trial8") > 0 && PlayerPrefs.GetInt ("trial8") < 3) {
							PlayerPrefs.SetInt ("trial8", (PlayerPrefs.GetInt ("trial8") + 1));
							PlayerPrefs.Save ();
							if (PlayerPrefs.GetInt ("trial8") == 3) {
								PlayerPrefs.SetString ("8isLocked", "yes");
								PlayerPrefs.SetInt ("currentheli", 0);
								PlayerPrefs.SetInt ("tempcurrentheli", 0);
							}
							PlayerPrefs.Save ();
						} 
					} else if (MainMenuManagerNew.currentSelectedheli == 14) {
						if (PlayerPrefs.GetInt ("trial14") > 0 && PlayerPrefs.GetInt ("trial14") < 3) {
							PlayerPrefs.SetInt ("trial14", (PlayerPrefs.GetInt ("trial14") + 1));
							PlayerPrefs.Save ();
							if (PlayerPrefs.GetInt ("trial14") == 3) {
								PlayerPrefs.SetString ("14isLocked", "yes");
								PlayerPrefs.SetInt ("currentheli", 0);
								PlayerPrefs.SetInt ("tempcurrentheli", 0);
							}
							PlayerPrefs.Save ();
						}
					}
				}
			}
		}
		// Runs in every state. It freezes during pauses because deltaTime is 0 when timeScale is
		// 0. While boosting, the fill equals remaining boost time over full boost time. While
		// refilling, the refill timer drives the fill, and each timer is rescaled from the fill so
		// switching modes keeps the same level. For example, with 4 s of boost and 8 s of refill,
		// 2 s of boost leaves fill 0.5, and 4 s of refilling restores it.
		if (heliController.IsNitro) {
			NitroBoostDaltaTime -= Time.deltaTime;
			// Image.fillAmount is clamped to 0..1. Once the boost time runs out the fill sits at
			// 0, and on the next frame nitro is switched off.
			if (NitroRefillImg.fillAmount > 0) {
				NitroRefillImg.fillAmount = ((NitroBoostDaltaTime)/heliController.NitroBoostTime)* 1f;
			} else {
				heliController.IsNitro = false;
			}
			NitroRefillDaltaTime = (NitroRefillImg.fillAmount)*heliController.NitroRefillTime;
		} else {
			if (NitroRefillImg.fillAmount < 1) {
				NitroRefillDaltaTime += Time.deltaTime;
				NitroRefillImg.fillAmount = ((NitroRefillDaltaTime)/heliController.NitroRefillTime)* 1f;
				NitroBoostDaltaTime = (NitroRefillImg.fillAmount)*heliController.NitroBoostTime;
			}
		}
	}
    /// <summary>
    /// Timers and rewards shared between Update and the delayed result methods. The level reward
    /// figures are written before GameOverMethod and GameCompletemethod read them.
    /// </summary>
    float DaltaTime, FlareLoadingValue, NitroBoostDaltaTime, NitroRefillDaltaTime,GameCompleteLevelReward,GameFailLevelReward;
	void toggleAnimation(){
		destroyRewardTxt.transform.gameObject.GetComponent<Animator> ().SetInteger ("state", 0);
	}
	/// <summary>
	/// Hides only the gameplay HUD panel. The pause, fail and complete panels are managed by the
	/// callers.
	/// </summary>
	void disableAllObjecs(){
		GamePlayePanel.SetActive (false);
	}

	/// <summary>
	/// Runs two seconds after failure. By then the balance has already been written to PlayerPrefs,
	/// so the totals shown include this level's net.
	/// </summary>
	void GameOverMethod(){
        DestroyRewardGameOverTxt.text = "+"+ValuesSettingScript.instance.getDestroyReward ();
		AmmoCostGameOvrTxt.text = "-" + (int)ValuesSettingScript.instance.GetTotalAmmoCost ();
        TotalDollorGameOvrTxt.text = PlayerPrefs.GetInt("dollor").ToString();
        TotalGoldGameOvrTxt.text = PlayerPrefs.GetInt("gold").ToString();
		TotalLevelRewardFailTxt.text = ((int)GameFailLevelReward).ToString ();
		TotalRewardGameCompleteTxt.text = (ValuesSettingScript.instance.getDestroyReward () - ValuesSettingScript.instance.GetTotalAmmoCost ())+ string.Empty;
       
		GameFailPanel.SetActive (true);
        AdsController.Instance.ShowAdmobInterstitial();
    }

	/// <summary>
	/// Runs two seconds after completion, once the payout and unlock are already saved, and fills
	/// the complete panel from those values.
	/// </summary>
	void GameCompletemethod(){

        RewardGoldTxt.text = "+" + MainMenuManagerNew.LevelReward;
        DestroyRewardTxtLevComp.text = "+" + ValuesSettingScript.instance.getDestroyReward ();
		AmmoCostTxt.text = "-" + (int)ValuesSettingScript.instance.GetTotalAmmoCost ();
		TotalLevelRewardCompleteTxt.text = ((int)GameCompleteLevelReward).ToString ();
		TotalGoldGameCmpltTxt.text = PlayerPrefs.GetInt("gold").ToString();
		TotalDollorGameCmpltTxt.text = PlayerPrefs.GetInt("dollor").ToString();
        
        GameCompletePanel.SetActive (true);
        AdsController.Instance.UnityVideo();
    }

    void gameoOverad()
    {
        Time.timeScale = 0f;
    }
    void GameCompAd()
    {
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Reloads the current scene by its build index.
    /// </summary>
    void showLoadingDelay(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
    void showAd()
    {
     
    }
	/// <summary>
	/// Dispatches UI buttons by the number set on each button. Hold-style pairs use press and
	/// release codes: 7/8 machine gun, 9/10, 20/21 and 22/23 missiles, and 17/18 bombs.
	/// </summary>
	public void OnBtnClick(int BtnNumber){
		switch (BtnNumber) {
		case 1:
			// Only raises the flag. Update applies the pause on a later frame, and only while the
			// state is GamePlay.
			IsGamePause = true;
			Analytics.CustomEvent ("LevelPause Btn pressed at level: "+ MainMenuManagerNew.SelectedLevel);
			soundManager.PlayButtonSound ();
			break;
		case 2:
			LoadingImg.SetActive (true);
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
			soundManager.PlayButtonSound ();
			Analytics.CustomEvent ("Level is restarted at: "+ MainMenuManagerNew.SelectedLevel);
			break;
		case 3:
			LoadingImg.SetActive (true);
			soundManager.PlayButtonSound ();
			// Advances the selected level and then loads the scene one build index below this one.
			MainMenuManagerNew.SelectedLevel = MainMenuManagerNew.SelectedLevel + 1;
			Time.timeScale = 1f;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
			Analytics.CustomEvent ("Next btn pressed at " + MainMenuManagerNew.SelectedLevel);
			showAd ();
			break;
		case 4:
			LoadingImg.SetActive (true);
			soundManager.PlayButtonSound ();
			Analytics.CustomEvent ("home btn pressed from level: "+ MainMenuManagerNew.SelectedLevel);
			// From build index 2 it loads one scene back. From any other index it sets "tutorial"
			// to 1 and loads two scenes back.
			if (SceneManager.GetActiveScene ().buildIndex == 2) {
				SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
			} else {
				PlayerPrefs.SetInt("tutorial", 1);
				PlayerPrefs.Save();
				SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 2);
			}
			break;
		case 5:
			soundManager.PlayButtonSound ();
			Time.timeScale = 1f;
			IsGamePause = false;
			CurrentGameState = GameState.GamePlay;
			GamePlayePanel.SetActive (true);
			GamePausePanel.SetActive (false);
			// The alarm restarts on resume only at or below 20% health.
			if (ValuesSettingScript.instance.GetHealthPercentage () <= 20) {
				soundManager.PlayHeliAlarmSound (true);
			}
			break;
		case 6:
			soundManager.PlayButtonSound ();
			// Samples the accelerometer at press time as the controller's reference values.
			heliController.UpDown = Input.acceleration.y;
			heliController.LeftRight = Input.acceleration.x;
			break;
		case 7:
			heliWeapons.isMachineGunFire = true;
			MyCamera.GetComponent<CameraSmoothFollow> ().ShouldCalculateAngle = true;
			break;
		case 8:
			heliWeapons.isMachineGunFire = false;
			MyCamera.GetComponent<CameraSmoothFollow> ().ShouldCalculateAngle = false;
			break;
		case 9:
			// The buy-missile arrow appears when all three missile types are empty, whichever type
			// was pressed.
			heliWeapons.MissileType = HeliWeapons.StingMissileType.SmartAndFast;
			heliWeapons.isMissileFire = true;
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = true;
			if (heliWeapons.RocketsFast <= 0 && heliWeapons.RocketsMedium <= 0 && heliWeapons.RocketsSlow <= 0) {
				BuyMissileArrow.SetActive (true);
			}
			break;
		case 10:
			heliWeapons.isMissileFire = false;
			MyCamera.GetComponent<CameraSmoothFollow> ().ShouldCalculateAngle = false;
			break;
		// Dismisses the mission message and calibrates the camera and controller. Except in build
		// index 3, this is what starts GamePlay, and most of Update is inert until then.
		case 11:
			soundManager.PlayButtonSound ();
			MessagePanel.SetActive (false);
			MyCamera.GetComponent<CameraSmoothFollow> ().calibration ();
			heliController.calibration ();
			if (SceneManager.GetActiveScene ().buildIndex != 3) {
				CurrentGameState = GameState.GamePlay;
				GamePlayePanel.SetActive (true);
            }
			break;
		case 12:
			// Ignored while flares reload. Every missile tagged "enemymissile" at this moment
			// stops guiding, and the reload bar restarts from 0 in Update.
			if (!IsFlareLoading) {
				GameObject[] enemyMissiles = GameObject.FindGameObjectsWithTag ("enemymissile");
				Instantiate (flares, new Vector3 (MyPlayer.transform.position.x, MyPlayer.transform.position.y, MyPlayer.transform.position.z), MyPlayer.transform.rotation);
				for (int i = 0; i < enemyMissiles.Length; i++) {
					enemyMissiles [i].GetComponent<EnemyRocket> ().IsGuidedMissile = false;
				}
				MissileAlertImg.SetActive (false);
				soundManager.PlayMissileAlertSound (0);
				IsFlareLoading = true;
				FlareLoadingValue = 0;
				FlareLoadingImg.fillAmount = 0;
			} 
			break;
		case 13:
			soundManager.PlayButtonSound ();
			Time.timeScale = 1f;
			IsGamePause = false;
			GamePausePanel.SetActive (false);
			RewardedAdsShowPanel.SetActive (false);
			CurrentGameState = GameState.GamePlay;
			// Declining the revive sets adsSkip. With health still at 0, the next Update explodes
			// the helicopter and fails the level.
			adsSkip = true;
			break;
		case 14:
			if (AdsController.Instance.IsUnityRewardedVideoReady ()) {
				soundManager.PlayButtonSound ();
				GamePausePanel.SetActive (true);
				RewardedAdsShowPanel.SetActive (false);
				TotalGoldGamePauseTxt.text = PlayerPrefs.GetInt ("gold").ToString();
				TotalDollorGamePauseTxt.text = PlayerPrefs.GetInt ("dollor").ToString();
				// Opens the rewarded video with index 4. The ad's result is handled outside this
				// method.
				MainMenuManagerNew.RewardedIndex = 4;
				AdsController.Instance.ShowUnityRewardedvideo ();
			} else {
				gameObject.GetComponent<ShowToast> ().MakeAToast ("Ad Not Ready");
			}
			break;
		case 15:
			soundManager.PlayButtonSound ();
			// Loads saved sensitivities into the sliders, defaulting to 13 for up-down and 1.15
			// for left-right.
			UpDownSlider.value = PlayerPrefs.GetFloat ("udsens", 13);
			LeftRightSlider.value = PlayerPrefs.GetFloat ("lrsens", 1.15f);
			SettingPanel.SetActive (true);
			GamePausePanel.SetActive (false);
			break;
		case 16:
			soundManager.PlayButtonSound ();
			PlayerPrefs.SetFloat ("udsens", UpDownSlider.value);
			PlayerPrefs.SetFloat ("lrsens", LeftRightSlider.value);
			heliController.upDownSens = UpDownSlider.value;
			heliController.LeftRightSens = LeftRightSlider.value;
			SettingPanel.SetActive (false);
			GamePausePanel.SetActive (true);
			break;
		case 17:
			heliWeapons.isBombFire = true;
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = true;
			break;
		case 18:
			heliWeapons.isBombFire = false;
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = false;
			break;
		case 19:
			isGameComplete = true;
			break;
		case 20:
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = true;
			heliWeapons.MissileType = HeliWeapons.StingMissileType.MediumAndMediumSpeed;
			heliWeapons.isMissileFire = true;
			if (heliWeapons.RocketsFast <= 0 && heliWeapons.RocketsMedium <= 0 && heliWeapons.RocketsSlow <= 0) {
				BuyMissileArrow.SetActive (true);
			}
			break;
		case 21:
			heliWeapons.isMissileFire = false;
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = false;
			break;
		case 22:
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = true;
			heliWeapons.MissileType = HeliWeapons.StingMissileType.FatAndSlow;
			heliWeapons.isMissileFire = true;
			if (heliWeapons.RocketsFast <= 0 && heliWeapons.RocketsMedium <= 0 && heliWeapons.RocketsSlow <= 0) {
				BuyMissileArrow.SetActive (true);
			}
			break;
		case 23:
			heliWeapons.isMissileFire = false;
			MyCamera.GetComponent<CameraSmoothFollow>().ShouldCalculateAngle = false;
			break;
		case 24:
			soundManager.PlayButtonSound ();
				// Adds two fast rockets for FastMissileprice, so 250 dollars becomes 50. Without
				// enough money it opens the watch video panel and pauses instead.
				if ( PlayerPrefs.GetInt ("dollor") >= FastMissileprice) {
					heliWeapons.RocketsFast += 2;
					PlayerPrefs.SetInt ("dollor",  PlayerPrefs.GetInt ("dollor") - FastMissileprice);
				} else {
					GamePlayePanel.SetActive (false);
					Watch_Video_Panel.SetActive (true);
					IsGamePause = true;
				}
			break;
            case 25:
                soundManager.PlayButtonSound ();
                    // Paying MediumMissilePrice resets all three rocket counts to the start
                    // snapshot rather than adding rockets. Without enough money, the video panel
                    // opens only if an ad is ready, and otherwise a toast appears. The arrow hides
                    // in every case.
                    if ( PlayerPrefs.GetInt ("dollor") >= MediumMissilePrice) {
                        heliWeapons.RocketsMedium = TempMediumMissile;
                        heliWeapons.RocketsFast = TempFastMissile;
                        heliWeapons.RocketsSlow = TempSlowMissile;
                        PlayerPrefs.SetInt ("dollor",  PlayerPrefs.GetInt ("dollor") - MediumMissilePrice);
                    } else {
                        if (AdsController.Instance.IsUnityRewardedVideoReady ()) {
                            GamePlayePanel.SetActive (false);
                            Watch_Video_Panel.SetActive (true);
                            IsGamePause = true;
                        } else {
                            gameObject.GetComponent<ShowToast> ().MakeAToast ("Not Enough Cash");
                        }
                    }
			BuyMissileArrow.SetActive (false);
			break;
            case 26:
                soundManager.PlayButtonSound ();
                    // Same as the fast purchase: two slow rockets for SlowMissilePrice, or the
                    // watch video panel and a pause.
                    if ( PlayerPrefs.GetInt ("dollor") >= SlowMissilePrice) {
                        heliWeapons.RocketsSlow += 2;
                        PlayerPrefs.SetInt ("dollor",  PlayerPrefs.GetInt ("dollor") - SlowMissilePrice);
                    } else {
                        GamePlayePanel.SetActive (false);
                        Watch_Video_Panel.SetActive (true);
                        IsGamePause = true;
                    }
			break;
		case 27:
			Watch_Video_Panel.SetActive (false);
			soundManager.PlayButtonSound ();
			break;
            case 28:
                soundManager.PlayButtonSound ();
                // Opens the rewarded video with index 2. The reward is applied outside this
                // method.
                MainMenuManagerNew.RewardedIndex = 2;
                AdsController.Instance.ShowUnityRewardedvideo ();
                break;
            case 29:
                soundManager.PlayButtonSound ();
                // A repair is used only when at least one is stored and health is below 90%. The
                // counter text is read back from PlayerPrefs after the repair call.
                if ( PlayerPrefs.GetInt ("repair") > 0 && valuesSettingScript.GetHealthPercentage () < 90) {
                    valuesSettingScript.PlayerEmergencyHealthRepair();
                    EmergencyRepairTxt.text = PlayerPrefs.GetInt ("repair").ToString();
                }
				RepairArrow.SetActive (false);
                break;
		case 30:
			// Resets all three rocket counts to the start snapshot at no cost.
			heliWeapons.RocketsMedium = TempMediumMissile;
			heliWeapons.RocketsFast = TempFastMissile;
			heliWeapons.RocketsSlow = TempSlowMissile;
			break;
		default:
			Debug.Log ("<color=red> Invalid btn number..., Please assign the number to button:   </color>" + BtnNumber);
			break;

		}
	}

	/// <summary>
	/// Button events pass 1 on press and any other value on release. The remaining movement methods
	/// follow the same rule.
	/// </summary>
	public void IsForward (int i) {
		if (i == 1) {
			heliController.IsForward = true;
		} else {
			heliController.IsForward = false;
		}

	}
    public void IsNitro(int i)
    {
        // Nitro starts only when the refill bar is above 15%. Releasing, or pressing with too
        // little charge, clears both nitro and forward movement.
        if (i == 1 && NitroRefillImg.fillAmount > .15f)
        {
            heliController.IsNitro = true;
            heliController.IsForward = true;
        }
        else
        {
            heliController.IsNitro = false;
            heliController.IsForward = false;
        }

    }
    public void IsBackword(int i)
    {
        if (i == 1)
        {
            heliController.isBackword = true;
        }
        else
        {
            heliController.isBackword = false;
        }

    }
    public void IsLeft(int i)
    {
        if (i == 1)
        {
            heliController.isLeft = true;
        }
        else
        {
            heliController.isLeft = false;
        }

    }
    public void IsRight(int i)
    {
        if (i == 1)
        {
            heliController.isRight = true;
        }
        else
        {
            heliController.isRight = false;
        }

    }
    public void IsHeightChange(int i)
    {
        if (i == 1)
        {
            heliController.ChangeHeight = true;
        }
        else
        {
            heliController.ChangeHeight = false;
        }

    }
    /// <summary>
    /// Hides the current ring and advances the index. Past the last child, the whole Rings object
    /// is hidden. Otherwise the next ring gets a new trigger BoxCollider, the name "ring" and a red
    /// SpriteRenderer color. For example, with 3 rings, passing index 2 hides Rings.
    /// </summary>
    public void ChangeActiveRing()
    {
		print ("there ");
        Rings.transform.GetChild(CurrentRing).transform.gameObject.SetActive(false);
        CurrentRing++;
        if (Rings.transform.childCount <= CurrentRing)
        {
            Rings.SetActive(false);
        }
        else
        {
            Rings.transform.GetChild(CurrentRing).transform.gameObject.AddComponent<BoxCollider>();
            Rings.transform.GetChild(CurrentRing).transform.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            Rings.transform.GetChild(CurrentRing).transform.gameObject.name = "ring";
            Rings.transform.GetChild(CurrentRing).transform.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
    }

    /// <summary>
    /// Builds the briefing from the totals set by SettingEnemiesCounter, so it must be called after
    /// it. Levels above 20 match no case and return the current MissionMessage field unchanged.
    /// </summary>
    string MissionMessages(int level)
    {
        switch (level)
        {
            case 1:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 2:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 3:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 4:
                // Level 4's message lists no counts, even though that level sets TotalWarships to
                // 5.
                MissionMessage = "Mission: " + level + "       Stay in these Checkpoints at least for 5 seconds \n Good Luck";
                break;
            case 5:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 6:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 7:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 8:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 9:
                MissionMessage = "Mission: " + level + "       Search and Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Cargo and Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 10:
                MissionMessage = "Mission: " + level + "       Search and Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Cargo and Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n" + TargetsCounter + " checkpints. Good Luck";
                break;
            case 11:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 12:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n" + TargetsCounter + " checkpints and collect  " + RequiredSupples + " supplies Good Luck";
                break;
            case 13:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n Good Luck";
                break;
            case 14:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n" + TargetsCounter + " checkpints.  Good Luck";
                break;
            case 15:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\nGood Luck";
                break;
            case 16:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n Good Luck";
                break;
            case 17:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n Good Luck";
                break;
            case 18:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n" + TargetsCounter + " checkpints and collect " + RequiredSupples + " supplies Good Luck";
                break;
            case 19:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n and collect  " + RequiredSupples + "  supplies Good Luck";
                break;
            case 20:
                MissionMessage = "Mission: " + level + "       Destroy \n" + totalCheckPosts + " enemy checkposts \n" + totalTanks + " Enemy Tanks. \n" + TotalWarships + " Warships \n" + TotalEnemiesHeli + " Enemy Helicopters" + "\n" + TargetsCounter + " checkpints and collect  " + RequiredSupples + " supplies Good Luck";
                break;

        }
        return MissionMessage;
    }
		
	/// <summary>
	/// Adds to the saved gold and saves at once. A negative amount subtracts, with no lower bound.
	/// </summary>
	public static void AddGold(int gold){
		PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") +  gold);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Same as AddGold but for the "dollor" key, which the level payouts and missile purchases also
	/// use.
	/// </summary>
	public static void AddDollar(int dollar){
		PlayerPrefs.SetInt ("dollor", PlayerPrefs.GetInt ("dollor") +  dollar);
		PlayerPrefs.Save ();
	}
}
