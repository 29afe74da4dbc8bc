/*
 * Spawns enemies on two independent timers that only run during GamePlay. Tanks come one at a
 * time: the first after 1–4 s, then one every 12–16 s. Soldiers come in waves: the first after 4–7
 * s, then later ones after 10–20 s. Each unit starts at a random spawn point, follows that point's
 * PathManager path at speed 3 with no looping, and gets a MovementScript pointing at the same
 * point.
 */
using UnityEngine;

public class EnemiesSpawning : MonoBehaviour {


    public GameObject EnemyTank, EnemySoldier;

    public GameObject[] SpawnPoints;


	float TankDaltaTime, NewTankTime, SoldierDaltaTime, NewSoldierTime;

	public string targetTag;
	public string tempEnemy;

	int numberOfSlodersSpawnAtOneTime;

	GameManager gameManager;

	void Start(){
		gameManager = FindObjectOfType<GameManager> ();

		NewSoldierTime = Random.Range (4f, 7f);
		NewTankTime = Random.Range (1f, 4f);
	}

	void Update () {

		if (gameManager.CurrentGameState != GameManager.GameState.GamePlay) {
			return;
		}

		TankDaltaTime += Time.deltaTime;

		if (TankDaltaTime > NewTankTime) {
			TankDaltaTime = 0;
            // The wait after the first tank is rerolled for each spawn.
            NewTankTime = Random.Range(12f , 16f);
			SpawnTank ();
		}

		SoldierDaltaTime += Time.deltaTime;
		if (SoldierDaltaTime > NewSoldierTime) {
			SoldierDaltaTime = 0;

           NewSoldierTime = Random.Range(10f, 20f);

			// The upper bound 8 is excluded, so a wave holds 4 to 7 soldiers spaced 1.3 s apart;
			// five soldiers arrive at 0, 1.3, 2.6, 3.9 and 5.2 s.
			numberOfSlodersSpawnAtOneTime = Random.Range (4, 8);

			for(int i=0 ; i< numberOfSlodersSpawnAtOneTime ; i++){
				Invoke ("SpawnSlodier",i* 1.3f);
			}

		}

	}

	void SpawnTank(){

		// Each spawn picks its own point, and that point supplies both the position and rotation
		// and the path.
		int rand = Random.Range (0, SpawnPoints.Length);
		GameObject tanknew = Instantiate (EnemyTank, SpawnPoints [rand].transform.position, SpawnPoints [rand].transform.rotation);

		tanknew.tag = targetTag;

		tanknew.GetComponent<EnemyTankAI> ().IsFire = true; 
		tanknew.GetComponent<EnemyTankAI> ().currentWeapon = EnemyTankAI.Weapon.Rocket;
		tanknew.GetComponent<SWS.splineMove> ().pathContainer = SpawnPoints [rand].GetComponent<SWS.PathManager> ();
		tanknew.GetComponent<SWS.splineMove> ().moveToPath = false;
		tanknew.GetComponent<SWS.splineMove> ().loopType = SWS.splineMove.LoopType.none;
		tanknew.GetComponent<SWS.splineMove> ().lockPosition = DG.Tweening.AxisConstraint.None;
		tanknew.GetComponent<SWS.splineMove> ().speed = 3f;

		tanknew.AddComponent<MovementScript> ();
		tanknew.GetComponent<MovementScript> ().WayPointsparent = SpawnPoints [rand];

	}

	void SpawnSlodier(){

		int rand = Random.Range(0, SpawnPoints.Length);
		GameObject enemyS = Instantiate (EnemySoldier, SpawnPoints [rand].transform.position, 
			SpawnPoints [rand].transform.rotation);
		enemyS.tag = tempEnemy;
		// A splineMove is added to the soldier if its prefab has none; the tank path above uses
		// the prefab's own splineMove without that check.
		if(!enemyS.GetComponent<SWS.splineMove>()){
			enemyS.AddComponent<SWS.splineMove> ();
		}
		enemyS.GetComponent<EnemyTankAI> ().IsFire = true;
		enemyS.GetComponent<SWS.splineMove> ().pathContainer = SpawnPoints [rand].GetComponent<SWS.PathManager> ();
		enemyS.GetComponent<SWS.splineMove> ().moveToPath = false;
		enemyS.GetComponent<SWS.splineMove> ().loopType = SWS.splineMove.LoopType.none;
		enemyS.GetComponent<SWS.splineMove> ().lockPosition = DG.Tweening.AxisConstraint.None;
		enemyS.GetComponent<SWS.splineMove> ().speed = 3f;
		enemyS.GetComponent<SWS.splineMove> ().onStart = true;
		enemyS.transform.localScale *= 2f;

		enemyS.AddComponent<MovementScript> ();
		enemyS.GetComponent<MovementScript> ().WayPointsparent = SpawnPoints [rand];

		// Every soldier resets the wave timer, so the 10–20 s wait for the next wave counts from
		// the last soldier of the current wave.
		SoldierDaltaTime = 0;
	}
}
