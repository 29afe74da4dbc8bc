/*
 * The level's rules and tallies, on the same object as the GameManager. It holds the weapon powers
 * and health of every helicopter (indexed by MainMenuManagerNew.currentSelectedheli), the height
 * limits (indexed by SelectedLevel - 1, and by helicopter index in PlayerHeightSetting), the enemy
 * values, the player's health, the destroyed-target counts, the destroy reward and the cost of the
 * ammunition fired in this level.
 */
using UnityEngine;

public class ValuesSettingScript : MonoBehaviour {

	public static ValuesSettingScript instance;

	[System.Serializable]
	public class PlayerParameters
	{
		public float Bulletpower;
		public float BombPower;
		public float FastMissilePower;
		public float MediumMissilePower;
		public float SlowMissilePower;
		public float AutoDetectionDistanceForMissile;

		public PlayerParameters () {
		}

		public PlayerParameters (float bullet, float bomb, float fast, float medium, float slow, float detection) {
			Bulletpower = bullet;
			BombPower = bomb;
			FastMissilePower = fast;
			MediumMissilePower = medium;
			SlowMissilePower = slow;
			AutoDetectionDistanceForMissile = detection;
		}
	}

	[System.Serializable]
	public class HeliHeight
	{
		public float MinHeliHeight;
		public float maxHeliHeight;

		public HeliHeight () {
		}

		public HeliHeight (float min, float max) {
			MinHeliHeight = min;
			maxHeliHeight = max;
		}
	}

	[Header("Per helicopter: bullet, bomb, fast, medium, slow missile, missile lock distance")]
	public PlayerParameters[] playerParameters = {
		new PlayerParameters (10, 40, 150, 250, 400, 60),   // 0 Mi-24
		new PlayerParameters (11, 42, 155, 255, 410, 60),   // 1 Scorpian
		new PlayerParameters (12, 45, 160, 265, 420, 65),   // 2 Sikorsky
		new PlayerParameters (14, 50, 170, 280, 440, 65),   // 3 Tomcat
		new PlayerParameters (15, 55, 180, 290, 460, 70),   // 4 Apache WAH
		new PlayerParameters (16, 58, 185, 300, 470, 70),   // 5 Cross-air
		new PlayerParameters (15, 55, 180, 290, 460, 70),   // 6 Concorde
		new PlayerParameters (13, 48, 165, 275, 430, 65),   // 7 Reaper
		new PlayerParameters (18, 65, 200, 320, 500, 75),   // 8 Chinook
		new PlayerParameters (14, 50, 170, 280, 440, 65),   // 9 Nighthawk
		new PlayerParameters (16, 58, 185, 300, 470, 70),   // 10 Osprey
		new PlayerParameters (17, 60, 190, 305, 480, 75),   // 11 Lockheed SR-71
		new PlayerParameters (20, 70, 210, 340, 530, 80),   // 12 F-22 Raptor
		new PlayerParameters (23, 80, 230, 370, 570, 85),   // 13 Glider
		new PlayerParameters (21, 75, 220, 355, 550, 80),   // 14 F-35A
		new PlayerParameters (25, 85, 240, 385, 600, 90),   // 15 B-2 Spirit
		new PlayerParameters (19, 68, 205, 330, 520, 80),   // 16 Northrop
		new PlayerParameters (20, 72, 215, 345, 540, 80),   // 17 Thunderbolt
		new PlayerParameters (28, 95, 260, 410, 650, 95),   // 18 Fighting Falcon
		new PlayerParameters (12, 46, 160, 270, 425, 60),   // 19 Flicker
		new PlayerParameters (17, 60, 190, 305, 480, 75),   // 20 Ralvario11
	};

	// Full health of each helicopter, the HP CSVReading lists.
	public float[] PlyrHealth = { 1000, 1200, 1500, 1800, 2000, 1200, 1800, 1800, 1800, 1800, 1800,
		1800, 1800, 1800, 1800, 1800, 1800, 1800, 1800, 1800, 1800 };

	// Entries 0-19 are levels 1-20; entry 20 covers the last helicopter index.
	public HeliHeight[] HeliMinMaxHeight = {
		new HeliHeight (10, 60), new HeliHeight (10, 60), new HeliHeight (8, 55), new HeliHeight (10, 65),
		new HeliHeight (10, 60), new HeliHeight (12, 60), new HeliHeight (10, 60), new HeliHeight (12, 70),
		new HeliHeight (8, 60), new HeliHeight (8, 60), new HeliHeight (10, 60), new HeliHeight (10, 65),
		new HeliHeight (12, 70), new HeliHeight (10, 65), new HeliHeight (10, 60), new HeliHeight (12, 65),
		new HeliHeight (10, 60), new HeliHeight (8, 55), new HeliHeight (10, 65), new HeliHeight (12, 70),
		new HeliHeight (10, 60),
	};

	[Header("Enemies")]
	public float FiringDistanceTower = 60, TotalHealthTower = 400;
	public float FiringDistanceHeli = 70, TotalHealthHeli = 250;
	public float FiringDistanceBossTank = 80, TotalHealthBossTank = 1200;
	public float FiringDistanceTank = 55, TotalHealthTank = 300;
	public float FiringDistanceBoats = 50, TotalHealthBoats = 200;
	public float FiringDistanceWarshipHigh = 90, TotalHealthWarshipHigh = 1500;
	public float FiringDistanceWarshipMed = 75, TotalHealthWarshipMed = 800;
	public float FiringDistanceSoldier = 35, TotalHealthSoldier = 60;
	public float FiringDistanceTurrets = 65, TotalHealthTurrets = 350;
	// 0 lets EnemyTankAI derive the distance from the helicopter's missile lock distance.
	public float LODForEnemy = 0;
	public float EnemyBulletPower = 10;
	public float EnemyMissilePower = 80;

	[Header("Rewards and ammo cost")]
	public float DestroyRewardPerHealth = 0.5f;
	public float BulletCost = 1, BombCost = 8, FastMissileCost = 50, MediumMissileCost = 75, SlowMissileCost = 100;
	public float AlarmHealthPercentage = 20;

	[HideInInspector]
	public float PlayerHealth;

	bool isHealthSet;
	bool isAlarmOn;
	int numberOfTanks, numberOfEnemis, numberOfCheckPosts, numberOfWarships, numberOfHelis, numberOfAntinas, numberOfTurrets, numberOfTrucks;
	int numberOfAllies;
	int destroyReward;
	float totalAmmoCost;

	void Awake () {
		instance = this;
	}

	// Health is taken on first use, after GameManager.Awake has settled the selected helicopter.
	void CheckHealthSet () {
		if (!isHealthSet) {
			isHealthSet = true;
			PlayerHealth = MaxHealth ();
		}
	}

	float MaxHealth () {
		return PlyrHealth [MainMenuManagerNew.currentSelectedheli];
	}

	public float GetPlayerHealth () {
		CheckHealthSet ();
		return PlayerHealth;
	}

	public float GetHealthPercentage () {
		CheckHealthSet ();
		return PlayerHealth / MaxHealth () * 100f;
	}

	public void SetPlayerDamage (float damage) {
		CheckHealthSet ();
		PlayerHealth -= damage * MainMenuManagerNew.LevelDifficulty;
		if (PlayerHealth < 0) {
			PlayerHealth = 0;
		}
		UpdateAlarm ();
	}

	public void PlayerEmergencyHealthRepair () {
		int repairs = PlayerPrefs.GetInt ("repair");
		if (repairs <= 0) {
			return;
		}
		CheckHealthSet ();
		PlayerPrefs.SetInt ("repair", repairs - 1);
		PlayerPrefs.Save ();
		PlayerHealth = MaxHealth ();
		UpdateAlarm ();
	}

	// The alarm is switched only when health crosses the threshold: SoundManager stops it when
	// asked to play while it is already playing.
	void UpdateAlarm () {
		bool low = GetHealthPercentage () <= AlarmHealthPercentage;
		if (low == isAlarmOn) {
			return;
		}
		isAlarmOn = low;
		SoundManager soundManager = FindObjectOfType<SoundManager> ();
		if (soundManager != null) {
			soundManager.PlayHeliAlarmSound (low);
		}
	}

	public void setNumberOfTanks () { numberOfTanks++; }
	public int getNumberOfTanks () { return numberOfTanks; }
	public void setNumberOfEnemis () { numberOfEnemis++; }
	public int getNumberOfEnemis () { return numberOfEnemis; }
	public void setNumberOfCheckPosts () { numberOfCheckPosts++; }
	public int getNumberOfCheckPosts () { return numberOfCheckPosts; }
	public void setNumberOfWarships () { numberOfWarships++; }
	public int getNumberOfWarships () { return numberOfWarships; }
	public void setNumberOfHelis () { numberOfHelis++; }
	public int GetNumberOfEnemyHeli () { return numberOfHelis; }
	public void setNumberOfAntinas () { numberOfAntinas++; }
	public int getnumberOfAntinas () { return numberOfAntinas; }
	public void setNumberOfTurrets () { numberOfTurrets++; }
	public int getNumberOfTurrets () { return numberOfTurrets; }
	public void SetNumberOfTrucks () { numberOfTrucks++; }
	public int getNumberOfTrucks () { return numberOfTrucks; }

	public void SetTotalAllies () { numberOfAllies++; }
	public int getNumberOfAllies () { return numberOfAllies; }

	// The reward for a destroyed target grows with the target's full health.
	public void SetDestroyReward (float enemyTotalHealth) {
		destroyReward += Mathf.RoundToInt (enemyTotalHealth * DestroyRewardPerHealth);
		GameManager gameManager = GetComponent<GameManager> ();
		if (gameManager == null) {
			gameManager = FindObjectOfType<GameManager> ();
		}
		if (gameManager != null) {
			gameManager.IsDestroyRewardAnim = true;
		}
	}

	public int getDestroyReward () {
		return destroyReward;
	}

	public void AddBulletCost () { totalAmmoCost += BulletCost; }
	public void AddBombCost () { totalAmmoCost += BombCost; }
	public void AddFastMissileCost () { totalAmmoCost += FastMissileCost; }
	public void AddMediumMissileCost () { totalAmmoCost += MediumMissileCost; }
	public void AddSlowMissilePrice () { totalAmmoCost += SlowMissileCost; }

	public float GetTotalAmmoCost () {
		return totalAmmoCost;
	}
}
