/*
 * Runs an allied unit that finds nearby enemies and shoots at them while the game state is
 * GamePlay. Update counts a scan timer, and FixedUpdate rebuilds the target list once that timer
 * passes a random threshold. The list is filled from a sphere overlap of radius FiringDistance,
 * keeping colliders that carry EnemyTankAI. After a randomized delay, Update turns toward the
 * first target and fires one AlliesBullet from every fire pivot. EnemyBulletHitToPlayer takes
 * damage and, at zero health, runs a one-time death sequence that ends in destruction after 4 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlliesScript : MonoBehaviour {

	public float TotalHealth;

	public float FireDelayMin = 0.8f;
	public float FireDelayMax = 1.4f;

	public float FiringDistance = 55f;

	/// <summary>
	/// Rebuilt from scratch on every scan; only element 0 is ever aimed at and fired on.
	/// </summary>
	List<GameObject> TargetedObjects = new List<GameObject>();
	public GameObject[] firePivot;

	public bool shouldFire = true;
	public bool ShouldFaceToEnemy = true;

	ValuesSettingScript valuesSettingScript;

	/// <summary>
	/// DaltaTime counts the seconds since the last volley; FireDelay is the current wait, rerolled
	/// in Awake and after each volley within FireDelayMin–FireDelayMax.
	/// </summary>
	float DaltaTime,FireDelay = 0.6f;
	float ScanningDaltaTime;

	public bool ProtectMe;
	public bool isSoldier;
	public bool IsAlive = true;

	public GameObject AlliesBullet,Blastparticle;
		
	Material BlackMaterial;

	bool shouldActive;

	bool executeOnce;

	GameManager gameManager;

	void Awake(){

		valuesSettingScript = FindObjectOfType<ValuesSettingScript> ();
		gameManager = FindObjectOfType<GameManager> ();

		// Only protected allies register through SetTotalAllies, which matches the TotalAllies
		// decrement they make on death.
		if (ProtectMe) {
			valuesSettingScript.SetTotalAllies();
		}

		FireDelay = Random.Range (FireDelayMin, FireDelayMax);
	}

	void Start(){

		BlackMaterial = Resources.Load ("BlackMaterial") as Material;
		shouldActive = true;

		if (!gameObject.GetComponent<MapMarker>()) {
			gameObject.AddComponent<MapMarker> ();
		}
	}

	void Update(){

		if (!shouldActive || gameManager.CurrentGameState != GameManager.GameState.GamePlay) {
			return;
		}

		if (shouldFire) {
			if (TargetedObjects.Count > 0) {

				// A destroyed GameObject compares equal to null in Unity, so a stale first entry
				// triggers an immediate ReScan instead of a shot.
				if (TargetedObjects [0] != null) {
					DaltaTime += Time.deltaTime;
					if (DaltaTime >= FireDelay) {

						if (ShouldFaceToEnemy) {
							gameObject.transform.LookAt (TargetedObjects [0].transform.position);
						}

						DaltaTime = 0f;

						// Each pivot is aimed on its own, so pivots at different offsets all
						// converge on the same target.
						for (int i = 0; i < firePivot.Length; i++) {
							firePivot [i].transform.LookAt (TargetedObjects [0].transform.position);
							GameObject bullet = Instantiate (AlliesBullet, firePivot [i].transform.position, firePivot [i].transform.rotation);
							bullet.GetComponent<ExplodingProjectile> ().IsAutoFired = true;
						}

						FireDelay = Random.Range (FireDelayMin, FireDelayMax);
					}
				} else {
					ReScan ();
				}
			}

			// This timer only advances while shouldFire is true, and it stops growing once it
			// passes 1.2 s, the top of the FixedUpdate threshold, so a scan is then always due.
			if (ScanningDaltaTime < 1.2f) {
				ScanningDaltaTime += Time.deltaTime;
			}
		}
	}

	void FixedUpdate(){

		if (!shouldActive || gameManager.CurrentGameState != GameManager.GameState.GamePlay) {
			return;
		}

		// The threshold is rerolled on every physics step between 0.9 and 1.2 s, so rescans come
		// about once a second with some jitter.
		if (ScanningDaltaTime >= Random.Range (0.9f, 1.2f)) {
			ScanningDaltaTime = 0;
			TargetedObjects.Clear ();
			Collider[] colliders = Physics.OverlapSphere (gameObject.transform.position, FiringDistance);

			if (colliders.Length > 0) {

				for (int i = 0; i < colliders.Length; i++) {

					if (colliders [i].GetComponent<EnemyTankAI> ()) {
						TargetedObjects.Add (colliders [i].transform.gameObject);
					}
				}
			}
		}
	}

	void ReScan(){
		TargetedObjects.Clear ();
		Collider[] colliders = Physics.OverlapSphere (gameObject.transform.position, FiringDistance);

		if (colliders.Length > 0) {

			for (int i = 0; i < colliders.Length; i++) {

				if (colliders [i].GetComponent<EnemyTankAI> ()) {
					TargetedObjects.Add (colliders [i].transform.gameObject);
				}
			}
		}
	}

	public void EnemyBulletHitToPlayer(float BulletPower){

		// The unit loses half the bullet power, truncated toward zero: a power of 15 gives 7.5,
		// cast to 7.
		TotalHealth -= (int)(BulletPower / 2f);

		// executeOnce keeps the death sequence to a single run even if more hits arrive during the
		// 4 s before destruction.
		if (TotalHealth <= 0 && !executeOnce) {

			if (ProtectMe) {
				gameManager.TotalAllies--;
			}

			if (isSoldier) {
				// Soldiers set state 1 on the Animator of their first child; other units show the
				// blast object instead.
				gameObject.transform.GetChild (0).transform.gameObject.GetComponent<Animator> ().SetInteger ("state", 1);
			} else {
				if (Blastparticle != null) {
					Blastparticle.SetActive (true);
				}
			}

			executeOnce = true;
			IsAlive = false;

			if (gameObject.GetComponent<MeshRenderer> () != null) {
				gameObject.GetComponent<MeshRenderer> ().material = BlackMaterial; 
			}

			// GetComponentsInChildren includes the root itself, and every MeshRenderer found has
			// all of its material slots replaced with BlackMaterial.
			Transform[] allChildren = GetComponentsInChildren<Transform>(); 
			foreach (Transform child in allChildren) 
			{
				if (child.transform.gameObject.GetComponent<MeshRenderer> ()) 
				{
					Material[] blackMaterials = child.transform.gameObject.GetComponent<MeshRenderer> ().materials;
					for (int i = 0; i < blackMaterials.Length; i++) {
						blackMaterials[i] = BlackMaterial;
					}
					child.transform.gameObject.GetComponent<MeshRenderer> ().materials = blackMaterials;

					child.transform.gameObject.GetComponent<MeshRenderer> ().material = BlackMaterial;
				}
			}

			// The collider is disabled and the tag cleared so that physics queries and tag lookups
			// stop finding the unit while it waits out its 4 s.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			gameObject.tag = "Untagged";
			Destroy (gameObject, 4f);
		}
	}
}
