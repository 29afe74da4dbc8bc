/*
 * Spawns enemies one at a time at a single point, up to TotalEnemiesToSpawn in all. The first
 * spawn comes after a random 0.1–0.7 s. LateUpdate schedules the next spawn only after the
 * previous one has been destroyed, waiting TimeDelayToSpawn. For example, with a total of 2, the
 * second enemy appears after the first is gone, and then the counter stops further spawns.
 */
using UnityEngine;

public class CustomEnemySpawning : MonoBehaviour {

	public GameObject EnemyPrefab;
	public GameObject WayPointOrPointToSpawn;

	bool ShouldEnter;
	int EnemiesCounter;

	public int TotalEnemiesToSpawn = 2;
	public float TimeDelayToSpawn;
	GameObject CurrentObject;

	void Start () {

		ShouldEnter = false;
		Invoke ("SpawnTheEnemy", Random.Range(0.1f, 0.7f));
	}


	void LateUpdate(){

		// ShouldEnter is cleared before the Invoke so that only one delayed spawn is queued during
		// the wait; SpawnTheEnemy sets it again.
		if (CurrentObject == null && ShouldEnter && EnemiesCounter < TotalEnemiesToSpawn) {
			ShouldEnter = false;
			Invoke ("SpawnTheEnemy", TimeDelayToSpawn);
		}
	}

	void SpawnTheEnemy(){

		EnemiesCounter++;

		CurrentObject = Instantiate (EnemyPrefab, WayPointOrPointToSpawn.transform.position, Quaternion.identity);
		CurrentObject.GetComponent<EnemyTankAI> ().IsFire = true;
		CurrentObject.transform.localScale *= 1.5f;
		// Integer Random.Range excludes its upper bound, so rand is 0 or 1. Half the enemies get
		// rockets, and half of those are guided; the rest get bullets.
		int rand = Random.Range (0, 2);
		if (rand == 0) {
			CurrentObject.GetComponent<EnemyTankAI>().currentWeapon = EnemyTankAI.Weapon.Rocket;

			int rand2 = Random.Range (0, 2);
			if (rand2 == 0) {
				CurrentObject.GetComponent<EnemyTankAI> ().IsHasGuidedMissile = true;
			} else {
				CurrentObject.GetComponent<EnemyTankAI> ().IsHasGuidedMissile = false;
			}
		} else {
			CurrentObject.GetComponent<EnemyTankAI>().currentWeapon = EnemyTankAI.Weapon.bullets;
		}

		if(CurrentObject.GetComponent<SWS.splineMove> () && WayPointOrPointToSpawn.GetComponent<SWS.PathManager>()){
			CurrentObject.GetComponent<SWS.splineMove> ().pathContainer = WayPointOrPointToSpawn.GetComponent<SWS.PathManager> ();
		}

		ShouldEnter = true;
	}
}
