/*
 * Flies a rocket straight ahead at 110 units per second and steers guided ones toward the Player
 * each frame. It is torn down on its first hit with anything not tagged "targettimer", or after 6
 * seconds. A guided rocket raises the missile alert once. Teardown clears the alert only when no
 * other "enemymissile" object is still guided, so overlapping rockets share one alert.
 */
using UnityEngine;

public class EnemyRocket : MonoBehaviour {
    bool isMoving;
    bool playOnce;
    float speed ;
    float power;
    float radius;
    float homingSensitivity;
    public bool IsGuidedMissile;
    public GameObject Myplayer ;
    public GameObject Explosion;
    SoundManager soundManager;
    GameManager gameManager;

    // Use this for initialization
    void Start () {
        isMoving = true;
        speed = 110f;
        power = 400f;
        radius = 15f;
        Myplayer = GameObject.FindGameObjectWithTag("Player");
        // A guided rocket starts toward the player it homes on; any other keeps the aim its
        // firer gave it.
        if (IsGuidedMissile)
            transform.LookAt(Myplayer.transform.position);
        // This is the timer fallback; DestroyMissile cancels it, so a hit before 6 s does not run
        // the teardown a second time.
        Invoke("DestroyMissile", 6);
        homingSensitivity = 15f;
        soundManager = FindObjectOfType<SoundManager>();
        gameManager = FindObjectOfType<GameManager>();
        playOnce = true;
    }

    // Update is called once per frame
    void Update () {
        if (isMoving) {

            if (IsGuidedMissile)
            {
                //Implements Guided Missile Behavior
                var targetDirection = Myplayer.transform.position - transform.position;
                //Rotates towards the Player
                var newLook = Quaternion.LookRotation(targetDirection);
                // With sensitivity 15 at 60 frames per second the factor is 0.25, which closes a
                // quarter of the remaining angle each frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, newLook, homingSensitivity * Time.deltaTime);
                if (playOnce)
                {
                    playOnce = false;
                    soundManager.PlayMissileAlertSound(1);
                    gameManager.MissileAlertImg.SetActive(true);
                }
            }
                transform.Translate(Vector3.forward * Time.deltaTime * speed);

        }
    }

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.tag != "targettimer")
        {
            DestroyMissile();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "targettimer")
        {
            DestroyMissile();
        }
    }

    void DestroyMissile() {
        CancelInvoke("DestroyMissile");
        // Stops the movement in Update. The object stays for 0.5 s before Destroy, so the blast
        // and explosion start while it is hidden, and its BoxCollider no longer reports hits.
        isMoving = false;
        gameObject.GetComponent<AudioSource>().Stop();
        FindObjectOfType<SoundManager>().PlayBlastSound(gameObject.transform);

        Destroy(gameObject, 0.5f);
        Instantiate(Explosion, transform.position, Quaternion.identity);
        gameObject.GetComponent<Rigidbody>().Sleep();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        gameObject.transform.GetChild(1).transform.gameObject.SetActive(false);
        var enemyMissiles = GameObject.FindGameObjectsWithTag("enemymissile");
        // Cleared before the scan in case this rocket is itself tagged "enemymissile": it can
        // still be found during its 0.5 s delay and would otherwise keep the alert on.
        IsGuidedMissile = false;
        bool FoundGuidedMissile = false;
        for (int i = 0; i < enemyMissiles.Length; i++)
        {
            if (enemyMissiles[i].GetComponent<EnemyRocket>().IsGuidedMissile)
            {
                FoundGuidedMissile = true;
            }
        }
        if (FoundGuidedMissile == false)
        {
            soundManager.PlayMissileAlertSound(0);
            gameManager.MissileAlertImg.SetActive(false);
        }
    }
}
