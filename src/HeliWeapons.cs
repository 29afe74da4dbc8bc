/*
 * Runs the helicopter's player weapons each frame while the game is in play: it aims from the main
 * camera, fires bullets, bombs and guided missiles with per-weapon cooldowns, and refills bullets
 * and bombs once they run out. Awake resolves the helicopter, camera and managers and loads the
 * prefabs chosen by the selected helicopter index, all of which Update needs before its first run.
 * Update writes the aim results (currentHitObject, hitForFire), which the FireRockets coroutine
 * then reads. OnGUI scans for nearby enemy tanks, sets the locked targetEnemy that missiles
 * prefer, and draws the lock marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeliWeapons : MonoBehaviour
{
	/// <summary>
	/// When true, OnGUI runs EnemiesDetection on every GUI call, which picks targetEnemy and draws
	/// the lock marker.
	/// </summary>
	public bool AutoDetectEnemies;
	public enum StingMissileType
	{
		SmartAndFast,
		MediumAndMediumSpeed,
		FatAndSlow,
	}
	public StingMissileType MissileType;

	public GameObject[] WeaponsPivot;
	public GameObject[] FireBulletsPivot;
	public GameObject[] FireBombPivot;
	/// <summary>
	/// FireRockets alternates between indices 0 and 1, so from the second missile on this needs at
	/// least two entries.
	/// </summary>
	public GameObject[] FireStingMissilePivot;

	[Header("All Missiles collection")]
	public GameObject[] AllMissiles;

	/// <summary>
	/// Seconds between missile launches; _curRocketReload counts down from it in Update and a
	/// launch waits until it reaches zero.
	/// </summary>
	public float RocketReloadTime;
	private float _curRocketReload;
	public float BulletReloadTime;
	public float BombReloadTime;
	private float _curBulletReload;
	private float _curBombReload;
	private float DaltaTime;
	private bool _rightRocketSide;
	private bool IsBulletRefilling;
	private bool isBombRefilling;
	private bool isMissileRefilling;
	private bool togglingForMissile;

	private GameObject _heli;

	[HideInInspector]
	public bool isMachineGunFire;
	[HideInInspector]
	public bool isBombFire;
	[HideInInspector]
	public bool isMissileFire;

	public bool IsFastMissile = true;
	public bool IsMidiumMissile = true;
	public bool IsSlowMissile = true;
	[HideInInspector]
	public GameObject bulletPrefab;
	[HideInInspector]
	public GameObject BombPrefab;
	[HideInInspector]
	public GameObject Missileprefab;
	private GameObject MissileTemp;

	private GameObject targetEnemy;
	private GameObject newCamera;
	private GameObject[] tanks;
	private float bestAngle;

	/// <summary>
	/// Float accumulators for the refill animation; the int counts are taken from them by
	/// truncation each frame.
	/// </summary>
	private float Bulletss;
	private float Rocketss;
	private float Bombss;
	/// <summary>
	/// Index into TargetedObjects of the best lock candidate, or -1 when none is within 20 degrees.
	/// </summary>
	private int bestTargetIndex;
	private List<GameObject> TargetedObjects = new List<GameObject>();

	[Header("Enter total number of missiles, bullets and bombs")]
	public int Bullets = 50;
	[Header("Enter total number of missiles, bullets and bombs")]
	public int TotalBombs = 10;

	public int RocketsSlow = 20;
	public int RocketsMedium = 25;
	public int RocketsFast = 30;

	[Header("Rocket Stay Time After Fire")]
	public float StayDelayTimeAfterFireFast = 0.05f;
	public float StayDelayTimeAfterFireMedium = 0.1f;
	public float StayDelayTimeAfterFireSlow = 0.15f;


	[Header("Rocket Speed")]
	public float FastMissileSpeed = 150;
	public float MediumMissileSpeed = 100;
	public float SlowMissileSpeed = 50;

	private int BulletsClipSize;

	private int BombsClipSize;

	public float AutoDetectionDistance = 70f;

	public Texture2D TargetLockedTexture;

	public Texture2D TargetLockOnTexture;


	public float SetSphereRadius = 3;

	public Image BulletRefillImage;

	public Image MissileRefillImage;

	public Image BombRefillImage;

	private Camera MyCamera;
	private Camera mycam2;
	private GameManager gameManager;

	[HideInInspector]
	public GameObject currentHitObject;
	[HideInInspector]
	public GameObject enemyBullet1;
	[HideInInspector]
	public GameObject enemyBullet2;
	[HideInInspector]
	public GameObject enemyBullet3;
	[HideInInspector]
	public GameObject enemyBullet4;
	[HideInInspector]
	public GameObject EnemyBulletL1;
	[HideInInspector]
	public GameObject EnemyBulletL2;
	[HideInInspector]
	public GameObject EnemyBulletL3;
	[HideInInspector]
	public GameObject EnemyBulletL4;
	[HideInInspector]
	public GameObject EnemyBulletL5;
	[HideInInspector]
	public GameObject EnemyBulletB1;
	[HideInInspector]
	public GameObject EnemyBulletB2;
	[HideInInspector]
	public GameObject EnemyBulletB3;
	[HideInInspector]
	public GameObject EnemyBulletB4;
	[HideInInspector]
	public GameObject EnemyBulletB5;
	[HideInInspector]
	public GameObject EnemyBulletB6;
	[HideInInspector]
	public GameObject EnemyBulletB7;
	[HideInInspector]
	public GameObject EnemyBulletB8;
	/// <summary>
	/// Length of the aiming sphere cast, and the distance used to size the sphere when nothing is
	/// hit.
	/// </summary>
	public float maxDistance;
	private float sphereRadius;
	private float currentHitDistance;
	public LayerMask layerMask;
	private Vector3 origin;
	private Vector3 direction;
	private Vector3 directionForFire;
	private float randValX;
	private float randValY;
	private float tempValX;
	private float tempValY;
	private ValuesSettingScript valuesSettingScript;
	private RaycastHit hitForFire;
	private SoundManager soundManager;
	/// <summary>
	/// Pivot index for the next missile; FireRockets flips it between 0 and 1 after each launch.
	/// </summary>
	private int missilePivotIndex;
	public Camera CurrentCamera;


	private void Awake()
	{
		// The helicopter root is the grandparent of this object and must carry a HeliController,
		// which Update and OnGUI query.
		_heli = transform.parent.parent.gameObject;
		MyCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		gameManager = FindObjectOfType<GameManager>();
		// Clip sizes are captured before any shot, so they keep the configured starting counts.
		BulletsClipSize = Bullets;
		BombsClipSize = TotalBombs;
		IsBulletRefilling = false;
		isBombRefilling = false;
		isMissileRefilling = false;
		valuesSettingScript = FindObjectOfType<ValuesSettingScript>();
		_rightRocketSide = true;
		LoadResourcesBulletsAndBombs();
		// Replaces any Inspector assignment with the image two children below the game manager's
		// bomb button.
		BombRefillImage = gameManager.BombFireBtnObject.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<Image>();
	}

	void LoadResourcesBulletsAndBombs()
	{
		enemyBullet1 = Resources.Load("Bullets/EnemyBullet1") as GameObject;
		enemyBullet2 = Resources.Load("Bullets/EnemyBullet2") as GameObject;
		enemyBullet3 = Resources.Load("Bullets/EnemyBullet3") as GameObject;
		enemyBullet4 = Resources.Load("Bullets/EnemyBullet4") as GameObject;
		EnemyBulletL1 = Resources.Load("Bullets/EnemyBulletL1") as GameObject;
		EnemyBulletL2 = Resources.Load("Bullets/EnemyBulletL2") as GameObject;
		EnemyBulletL3 = Resources.Load("Bullets/EnemyBulletL3") as GameObject;
		EnemyBulletL4 = Resources.Load("Bullets/EnemyBulletL4") as GameObject;
		EnemyBulletL5 = Resources.Load("Bullets/EnemyBulletL5") as GameObject;
		EnemyBulletB1 = Resources.Load("Bullets/EnemyBulletBBlue1") as GameObject;
		EnemyBulletB2 = Resources.Load("Bullets/EnemyBulletBGreen2") as GameObject;
		EnemyBulletB3 = Resources.Load("Bullets/EnemyBulletBPink3") as GameObject;
		EnemyBulletB4 = Resources.Load("Bullets/EnemyBulletBRedish4") as GameObject;
		EnemyBulletB5 = Resources.Load("Bullets/EnemyBulletBBlueO5") as GameObject;
		EnemyBulletB6 = Resources.Load("Bullets/EnemyBulletBGreenO6") as GameObject;
		EnemyBulletB7 = Resources.Load("Bullets/EnemyBulletBPinkO7") as GameObject;
		EnemyBulletB8 = Resources.Load("Bullets/EnemyBulletBRedishO8") as GameObject;

		// The selected helicopter index is zero-based, hence the +1; index 9 (case 10) reuses the
		// first bullet, and any index outside 0..9 leaves bulletPrefab unset.
		switch (MainMenuManagerNew.currentSelectedheli + 1)
		{
			case 1:
				bulletPrefab = enemyBullet1;
				break;
			case 2:
				bulletPrefab = enemyBullet2;
				break;
			case 3:
				bulletPrefab = enemyBullet3;
				break;
			case 4:
				bulletPrefab = enemyBullet4;
				break;
			case 5:
				bulletPrefab = EnemyBulletL1;
				break;
			case 6:
				bulletPrefab = EnemyBulletL2;
				break;
			case 7:
				bulletPrefab = EnemyBulletL3;
				break;
			case 8:
				bulletPrefab = EnemyBulletL4;
				break;
			case 9:
				bulletPrefab = EnemyBulletL5;
				break;
			case 10:
				bulletPrefab = enemyBullet1;
				break;
		}

		// Bomb prefabs follow the same index, with cases 1, 2 and 10 all sharing the second bomb
		// prefab.
		switch (MainMenuManagerNew.currentSelectedheli + 1)
		{
			case 1:
			case 2:

				BombPrefab = EnemyBulletB2;
				break;
			case 3:
				BombPrefab = EnemyBulletB3;
				break;
			case 4:
				BombPrefab = EnemyBulletB4;
				break;
			case 5:

				BombPrefab = EnemyBulletB5;
				break;
			case 6:
				BombPrefab = EnemyBulletB6;
				break;
			case 7:
				BombPrefab = EnemyBulletB7;
				break;
			case 8:
				BombPrefab = EnemyBulletB8;
				break;
			case 9:
				BombPrefab = EnemyBulletB1;
				break;
			case 10:
				BombPrefab = EnemyBulletB2;
				break;
		}



		{
			switch (MissileType)
			{
				case StingMissileType.SmartAndFast:
					Missileprefab = AllMissiles[0];
					break;
				case StingMissileType.MediumAndMediumSpeed:
					Missileprefab = AllMissiles[1];
					break;
				case StingMissileType.FatAndSlow:
					Missileprefab = AllMissiles[2];
					break;
			}
		}
		soundManager = FindObjectOfType<SoundManager>();
		// Overwrites the Inspector value with the selected helicopter's entry in playerParameters.
		AutoDetectionDistance = valuesSettingScript.playerParameters[MainMenuManagerNew.currentSelectedheli].AutoDetectionDistanceForMissile;

	}

	/// <summary>
	/// Draws the last aiming sphere cast that Update computed, at the distance where it stopped.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Debug.DrawLine(origin, origin + direction * currentHitDistance, Color.magenta);
		Gizmos.DrawWireSphere(origin + direction * currentHitDistance, sphereRadius);
	}

	private void Update()
	{
		// Outside gameplay nothing runs, so cooldowns and refills pause too.
		if (gameManager.CurrentGameState != GameManager.GameState.GamePlay)
		{
			return;
		}

		{
			// Cooldowns only fall to around zero or slightly below; firing sets them back to the
			// full reload time.
			if (_curBulletReload > 0)
				_curBulletReload -= Time.deltaTime;
			if (_curBombReload > 0)
				_curBombReload -= Time.deltaTime;
			if (_curRocketReload > 0)
				_curRocketReload -= Time.deltaTime;
		}


		// Everything below, including refills and aiming, is skipped while the helicopter's
		// controls are disabled.
		if (_heli.GetComponent<HeliController>().EnableControls)
		{
			if (!IsBulletRefilling)
			{
				// Shows the remaining share of the clip; hitting zero switches to refilling, which
				// blocks firing.
				BulletRefillImage.fillAmount = (float)Bullets / (float)BulletsClipSize;
				if (Bullets <= 0)
				{
					IsBulletRefilling = true;
				}
			}
			else
			{
				// Lerps toward 1.5 times the clip so the truncated count actually reaches the clip
				// size. With a clip of 50 and a deltaTime of 0.02, the first step is 75 × 0.01 =
				// 0.75.
				Bulletss = Mathf.Lerp(Bulletss, BulletsClipSize * 1.5f, Time.deltaTime * 0.5f);
				BulletRefillImage.fillAmount = Bulletss / BulletsClipSize;
				Bullets = (int)Bulletss;

				// Bulletss is reset so the next refill starts from zero.
				if (Bullets >= BulletsClipSize)
				{
					IsBulletRefilling = false;
					Bulletss = 0;

				}

			}

			if (!isBombRefilling)
			{
				BombRefillImage.fillAmount = (float)TotalBombs / (float)BombsClipSize;
				if (TotalBombs <= 0)
				{
					isBombRefilling = true;
				}
			}
			else
			{
				// Same refill scheme as bullets, lerping toward 1.5 times the bomb clip.
				Bombss = Mathf.Lerp(Bombss, BombsClipSize * 1.5f, Time.deltaTime * 0.5f);
				BombRefillImage.fillAmount = Bombss / BombsClipSize;
				TotalBombs = (int)Bombss;

				if (TotalBombs >= BombsClipSize)
				{
					isBombRefilling = false;
					Bombss = 0;

				}
			}

			origin = new Vector3(MyCamera.transform.position.x, MyCamera.transform.position.y, MyCamera.transform.position.z);
			// The upward offsets on the camera's forward vector tilt the lock cast (+0.11) and the
			// fallback fire ray (+0.08) slightly above the camera's view line.
			direction = new Vector3(MyCamera.transform.forward.x, MyCamera.transform.forward.y + 0.11f, MyCamera.transform.forward.z);
			directionForFire = new Vector3(MyCamera.transform.forward.x, MyCamera.transform.forward.y + 0.08f, MyCamera.transform.forward.z);
			// Only hitForFire is used; it supplies the aim point when the sphere cast finds
			// nothing. When the ray hits nothing either, the point is the ray's far end.
			if (!Physics.Raycast(origin, directionForFire, out hitForFire, 500))
			{
				hitForFire.point = origin + directionForFire.normalized * 500;
			}


			RaycastHit hit;
			// sphereRadius here is the value from the previous frame; it is 0 before the first
			// result, so the first cast acts like a thin ray.
			if (Physics.SphereCast(origin, sphereRadius, direction, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal))
			{
				currentHitObject = hit.transform.gameObject;
				currentHitDistance = hit.distance;
				// The sphere widens with distance: a hit at 80 with SetSphereRadius 3 gives a
				// radius of 80 / 40 × 3 = 6 for the next cast.
				sphereRadius = (currentHitDistance / 40.0f) * SetSphereRadius;
			}
			else
			{
				currentHitDistance = maxDistance;
				currentHitObject = null;
				sphereRadius = (maxDistance / 40.0f) * SetSphereRadius;
			}



			//-------Bullets-------

			if (isMachineGunFire && Bullets > 0 && !IsBulletRefilling)
			{
				// Each volley fires one bullet from every pivot, aimed at the locked object or
				// else at the ray point, but uses only one round and one cost entry.
				if (_curBulletReload <= 0)
					if (FireBulletsPivot.Length > 0 && MyCamera.GetComponent<CameraSmoothFollow>().IsFireAngleOk)
					{
						for (int i = 0; i < FireBulletsPivot.Length; i++)
						{

							if (currentHitObject)
							{
								FireBulletsPivot[i].transform.LookAt(currentHitObject.transform);
							}
							else
							{
								FireBulletsPivot[i].transform.LookAt(hitForFire.point);
							}
							Instantiate(bulletPrefab, FireBulletsPivot[i].transform.position,
								FireBulletsPivot[i].transform.rotation);

							if (PlayerPrefs.GetInt("sound") == 0)
							{
								soundManager.PlayBulletFireSound(); print("Fire sound");
							}
						}
						Bullets--;
						ValuesSettingScript.instance.AddBulletCost();
						_curBulletReload = BulletReloadTime;
					}
			}

			// While refilling, the empty-gun sound repeats every second by reusing the bullet
			// cooldown as its timer.
			if (_curBulletReload <= 0 && IsBulletRefilling)
			{
				soundManager.PlayEmptyGunSound(transform);
				_curBulletReload = 1;
			}

			//-------Bombs-------
			if (isBombFire && TotalBombs > 0 && !isBombRefilling)
			{
				// Bombs follow the same volley, cooldown and refill rules as bullets.
				if (_curBombReload <= 0)
					if (FireBombPivot.Length > 0 && MyCamera.GetComponent<CameraSmoothFollow>().IsFireAngleOk)
					{
						for (int i = 0; i < FireBombPivot.Length; i++)
						{

							if (currentHitObject)
							{
								FireBombPivot[i].transform.LookAt(currentHitObject.transform);
							}
							else
							{
								FireBombPivot[i].transform.LookAt(hitForFire.point);
							}
							Instantiate(BombPrefab, FireBombPivot[i].transform.position,
								FireBombPivot[i].transform.rotation);

							if (PlayerPrefs.GetInt("sound") == 0)
							{
								soundManager.PlayBombFireSound();
							}
						}
						TotalBombs--;
						ValuesSettingScript.instance.AddBombCost();
						_curBombReload = BombReloadTime;
					}
			}
			if (_curBombReload <= 0 && isBombRefilling)
			{
				soundManager.PlayEmptyGunSound(transform);
				_curBombReload = 1;
			}


			//------ Missiles

			if (isMissileFire)
			{
				// Only the selected missile type's count is checked; an empty type cancels the
				// request and plays the empty sound.
				switch (MissileType)
				{
					case StingMissileType.SmartAndFast:
						if (RocketsFast <= 0)
						{
							isMissileFire = false;
							soundManager.PlayEmptyGunSound(transform);
						}
						break;
					case StingMissileType.MediumAndMediumSpeed:
						if (RocketsMedium <= 0)
						{
							isMissileFire = false;
							soundManager.PlayEmptyGunSound(transform);
						}
						break;
					case StingMissileType.FatAndSlow:
						if (RocketsSlow <= 0)
						{
							isMissileFire = false;
							soundManager.PlayEmptyGunSound(transform);
						}
						break;
				}
			}

			// Starts at most one launch per RocketReloadTime; the cooldown resets even when no
			// missile pivots exist.
			if (isMissileFire && !isMissileRefilling)
				if (_curRocketReload <= 0)
				{
					if (FireStingMissilePivot.Length > 0)
						StartCoroutine(FireRockets());
					_curRocketReload = RocketReloadTime;

				}
		}
	}

	/// <summary>
	/// Launches one missile: it spends ammo, aims the current pivot, spawns the prefab, sets its
	/// target and speed, and then switches pivots. Everything before the yield runs right away
	/// inside StartCoroutine.
	/// </summary>
	private System.Collections.IEnumerator FireRockets()
	{
		{
			switch (MissileType)
			{
				case StingMissileType.SmartAndFast:
					Missileprefab = AllMissiles[0];
					RocketsFast--;
					ValuesSettingScript.instance.AddFastMissileCost();
					soundManager.PlayMissileFireSound(11);
					break;
				case StingMissileType.MediumAndMediumSpeed:
					Missileprefab = AllMissiles[1];
					RocketsMedium--;
					ValuesSettingScript.instance.AddMediumMissileCost();
					soundManager.PlayMissileFireSound(12);
					break;
				case StingMissileType.FatAndSlow:
					Missileprefab = AllMissiles[2];
					RocketsSlow--;
					ValuesSettingScript.instance.AddSlowMissilePrice();
					soundManager.PlayMissileFireSound(13);
					break;
			}
		}

		// Copies the pivot index before the toggle at the end changes it.
		int i = missilePivotIndex;


		if (currentHitObject)
		{
			FireStingMissilePivot[i].transform.LookAt(currentHitObject.transform);

			MissileTemp = Instantiate(Missileprefab, FireStingMissilePivot[i].transform.position,
				Quaternion.Euler(new Vector3(FireStingMissilePivot[i].transform.eulerAngles.x, FireStingMissilePivot[i].transform.eulerAngles.y, FireStingMissilePivot[i].transform.eulerAngles.z)));
			// A lock from EnemiesDetection takes priority over whatever the camera's sphere cast
			// hit.
			if (targetEnemy != null)
				MissileTemp.GetComponent<MissileScript>().target = targetEnemy;
			else
				MissileTemp.GetComponent<MissileScript>().target = currentHitObject;

		}
		else
		{
			FireStingMissilePivot[i].transform.LookAt(hitForFire.point);

			// With nothing under the aim, a temporary object marks the ray point as the target and
			// is given a 5-second SelfDestroy delay.
			var temp = new GameObject("TempTargetForMissile");
			temp.AddComponent<SelfDestroy>();
			temp.GetComponent<SelfDestroy>().timeDelay = 5;
			temp.transform.position = hitForFire.point;

			MissileTemp = Instantiate(Missileprefab, FireStingMissilePivot[i].transform.position,
				Quaternion.Euler(new Vector3(FireStingMissilePivot[i].transform.eulerAngles.x, FireStingMissilePivot[i].transform.eulerAngles.y, FireStingMissilePivot[i].transform.eulerAngles.z)));
			if (targetEnemy != null)
				MissileTemp.GetComponent<MissileScript>().target = targetEnemy;
			else
				MissileTemp.GetComponent<MissileScript>().target = temp;
		}

		// Speed and post-launch delay come from the per-type fields, so changing MissileType
		// changes the stats of the next launch.
		switch (MissileType)
		{
			case StingMissileType.SmartAndFast:
				MissileTemp.GetComponent<MissileScript>().StayDelayTimeAfterFire = StayDelayTimeAfterFireFast;
				MissileTemp.GetComponent<MissileScript>().SpeedOfMissile = FastMissileSpeed;
				break;
			case StingMissileType.MediumAndMediumSpeed:
				MissileTemp.GetComponent<MissileScript>().StayDelayTimeAfterFire = StayDelayTimeAfterFireMedium;
				MissileTemp.GetComponent<MissileScript>().SpeedOfMissile = MediumMissileSpeed;
				break;
			case StingMissileType.FatAndSlow:
				MissileTemp.GetComponent<MissileScript>().StayDelayTimeAfterFire = StayDelayTimeAfterFireSlow;
				MissileTemp.GetComponent<MissileScript>().SpeedOfMissile = SlowMissileSpeed;
				break;
		}

		// The first launch uses pivot 0, the next uses 1, and then they alternate.
		togglingForMissile = !togglingForMissile;
		if (togglingForMissile)
			missilePivotIndex = 1;
		else
			missilePivotIndex = 0;

		// A zero wait only defers the coroutine's end to a later frame; the launch has already
		// happened.
		yield return new WaitForSeconds(0);
	}



	void OnGUI()
	{
		if (gameManager.CurrentGameState != GameManager.GameState.GamePlay)
		{
			return;
		}

		// Detection runs here because DrawTargetLockon uses GUI.DrawTexture, which works only
		// inside OnGUI.
		if (_heli.GetComponent<HeliController>().EnableControls)
			if (AutoDetectEnemies)
				EnemiesDetection();
	}

	private void EnemiesDetection()
	{
		// The candidate list is rebuilt only every 20th frame; between rebuilds, destroyed tanks
		// appear as null and are skipped.
		if (Time.frameCount % 20 == 0)
		{
			TargetedObjects.Clear();

			// Collects every collider within AutoDetectionDistance of this object that has an
			// EnemyTankAI component.
			Collider[] col = Physics.OverlapSphere(gameObject.transform.position, AutoDetectionDistance);
			for (int i = 0; i < col.Length; i++)
				if (col[i].GetComponent<EnemyTankAI>())
					TargetedObjects.Add(col[i].transform.gameObject);
		}
		if (TargetedObjects.Count > 0)
		{
			bestTargetIndex = -1;
			bestAngle = 0;
			for (int i = 0; i < TargetedObjects.Count; i++)
			{
				if (TargetedObjects[i] != null)
				{
					Vector3 targetToHeli = _heli.transform.position - TargetedObjects[i].transform.position;
					// Negating both vectors gives the angle between this weapon's forward and the
					// direction to the tank.
					var angle = Vector3.Angle(transform.forward * -1, targetToHeli);
					if (angle < 20)
					{
						// A bestAngle of 0 marks that no candidate is held yet; later ones replace
						// it only if smaller. With tanks at 15° and 8°, the one at 8° wins.
						if (bestAngle == 0)
						{
							bestAngle = angle;
							bestTargetIndex = i;
						}
						if (angle < bestAngle)
						{
							bestAngle = angle;
							bestTargetIndex = i;
						}
					}
					else
					{
						targetEnemy = null;
					}
				}


			}

			// Any per-tank null assignment in the loop is overridden here by the best candidate,
			// if one was found.
			if (bestTargetIndex >= 0)
			{
				DrawTargetLockon(TargetedObjects[bestTargetIndex].transform, true, TargetLockedTexture);
				targetEnemy = TargetedObjects[bestTargetIndex];
			}
			else
				targetEnemy = null;

		}
		else
			targetEnemy = null;
	}

	/// <summary>
	/// Draws the texture over the target only when the target is within about 60 degrees of the
	/// camera's forward. The screen y is flipped for GUI coordinates, and the offset of width / 5.7
	/// is about half of the 0.35 scaled size, so the mark is centred.
	/// </summary>
	void DrawTargetLockon(Transform aimtarget, bool locked, Texture2D texture)
	{
		CurrentCamera = this.MyCamera;
		if (CurrentCamera != null && MyCamera.enabled == true)
		{
			// find target direction and dot product from camera direction
			var targetdir = (aimtarget.position - CurrentCamera.transform.position).normalized;
			var forwarddir = CurrentCamera.transform.forward;
			// Both vectors are unit length, so this is the cosine of the angle between them, and
			// the 0.5 test keeps only targets within 60 degrees.
			var dotscreen = Vector3.Dot(targetdir, forwarddir);

			// if ahead of camera...
			if (dotscreen > 0.5f)
			{
				// get target location on screen
				var aimscreenpos = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);

				// draw 'locked' texture if target is locked
				if (locked && TargetLockedTexture)
					GUI.DrawTexture(new Rect(aimscreenpos.x - TargetLockedTexture.width / 5.7f, Screen.height - aimscreenpos.y - TargetLockedTexture.height / 5.7f, TargetLockedTexture.width * 0.35f, TargetLockedTexture.height * 0.35f), texture);
			}
		}
	}


	/// <summary>
	/// After the delay, pushes the target's Rigidbody along the helicopter's forward with a force
	/// of 300, if the target still exists and has one.
	/// </summary>
	IEnumerator BulletFlight(Vector3 point, GameObject target, float time)
	{
		yield return new WaitForSeconds(time);
		if (target != null && target.GetComponent<Rigidbody>() != null)
			target.GetComponent<Rigidbody>().AddForce(_heli.transform.forward * 300);


	}
}
