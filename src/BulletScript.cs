/*
 * The player's bullet or bomb. It flies straight ahead at BulletOrBombSpeed; the stretch it covers
 * each frame is checked with a ray, and its trigger collider reports what it runs into between.
 * A hit on an EnemyTankAI hands the bullet's own tag ("bullet" or "bomb") to BulletHitToEnemy; a hit
 * on an enemycar hands the hit point and the helicopter's Bulletpower or BombPower to bulethit. The
 * bullet ends at the first enemy or solid object it meets, or after LifeTime seconds. The player's
 * helicopter, trigger zones and other projectiles are flown through.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public float BulletOrBombSpeed = 120f;
	public float LifeTime = 3f;

	bool isHit;

	void Start () {
		Destroy (gameObject, LifeTime);
	}

	void Update () {
		if (isHit) {
			return;
		}
		float step = BulletOrBombSpeed * Time.deltaTime;
		if (step <= 0f) {
			return;
		}
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, step) && HitObject (hit.collider, hit.point)) {
			transform.position = hit.point;
			return;
		}
		transform.Translate (Vector3.forward * step);
	}

	void OnTriggerEnter (Collider other) {
		HitObject (other, transform.position);
	}

	// True when the bullet is spent on this collider.
	bool HitObject (Collider other, Vector3 point) {
		if (isHit || other == null) {
			return false;
		}
		if (other.GetComponentInParent<HeliController> () != null || other.GetComponent<BulletScript> () != null
			|| other.GetComponent<ExplodingProjectile> () != null || other.CompareTag ("missile") || other.CompareTag ("enemymissile")) {
			return false;
		}
		EnemyTankAI enemy = other.GetComponentInParent<EnemyTankAI> ();
		enemycar car = other.GetComponentInParent<enemycar> ();
		if (enemy != null) {
			enemy.BulletHitToEnemy (gameObject.tag);
		} else if (car != null) {
			ValuesSettingScript.PlayerParameters power = ValuesSettingScript.instance.playerParameters [MainMenuManagerNew.currentSelectedheli];
			car.bulethit (point, CompareTag ("bomb") ? power.BombPower : power.Bulletpower);
		} else if (other.isTrigger) {
			return false;
		}
		isHit = true;
		Destroy (gameObject);
		return true;
	}
}
