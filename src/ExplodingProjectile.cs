/*
 * A shell that explodes on impact. It flies straight ahead at Speed; the stretch it covers each
 * frame is checked with a ray, and its trigger collider reports what it runs into between. An
 * ally's shell (IsAutoFired) hands a hit on an EnemyTankAI to AutoBulletToEnemy("bullet"); an
 * enemy's shell hands a hit on the player's HeliController or on an AlliesScript to
 * EnemyBulletHitToPlayer with the level's EnemyBulletPower. Shells pass their own side, trigger
 * zones and other projectiles; anything else solid ends them. Explosion, when given, is spawned
 * where the shell ends. A shell that meets nothing is removed after LifeTime seconds.
 */
using UnityEngine;

public class ExplodingProjectile : MonoBehaviour {

	[HideInInspector]
	public bool IsAutoFired;
	public float Speed = 60f;
	public float LifeTime = 4f;
	public GameObject Explosion;

	bool isExploded;

	void Start () {
		Destroy (gameObject, LifeTime);
	}

	void Update () {
		if (isExploded) {
			return;
		}
		float step = Speed * Time.deltaTime;
		if (step <= 0f) {
			return;
		}
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, step) && HitObject (hit.collider, hit.point)) {
			return;
		}
		transform.Translate (Vector3.forward * step);
	}

	void OnTriggerEnter (Collider other) {
		HitObject (other, transform.position);
	}

	// True when the shell explodes on this collider.
	bool HitObject (Collider other, Vector3 point) {
		if (isExploded || other == null) {
			return false;
		}
		if (other.GetComponent<ExplodingProjectile> () != null || other.GetComponent<BulletScript> () != null
			|| other.CompareTag ("missile") || other.CompareTag ("enemymissile")) {
			return false;
		}
		EnemyTankAI enemy = other.GetComponentInParent<EnemyTankAI> ();
		HeliController player = other.GetComponentInParent<HeliController> ();
		AlliesScript ally = other.GetComponentInParent<AlliesScript> ();
		if (IsAutoFired) {
			if (enemy != null) {
				enemy.AutoBulletToEnemy ("bullet");
			} else if (player != null || ally != null || other.isTrigger) {
				return false;
			}
		} else {
			if (player != null) {
				player.EnemyBulletHitToPlayer (BulletPower ());
			} else if (ally != null) {
				ally.EnemyBulletHitToPlayer (BulletPower ());
			} else if (enemy != null || other.isTrigger) {
				return false;
			}
		}
		Explode (point);
		return true;
	}

	float BulletPower () {
		ValuesSettingScript values = ValuesSettingScript.instance;
		if (values == null) {
			values = FindObjectOfType<ValuesSettingScript> ();
		}
		return values != null ? values.EnemyBulletPower : 0f;
	}

	void Explode (Vector3 point) {
		isExploded = true;
		if (Explosion != null) {
			Instantiate (Explosion, point, Quaternion.identity);
		}
		Destroy (gameObject);
	}
}
