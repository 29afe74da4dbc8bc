/*
 * Flies a player missile, optionally homing on a target, and deals area damage when it hits. Start
 * picks the final speed, lifetime and hit power for the missile type, then delays movement by
 * StayDelayTimeAfterFire. Update turns the missile toward the target with a ramping homing
 * strength and accelerates it along its local forward axis. FixedUpdate raycasts the path covered
 * since the last step, snapping the missile to a surface it would pass through. A collision plays
 * a sound and breaks apart dead enemies, and DestroyMissile then spawns the explosion, pushes
 * nearby rigidbodies and removes the missile.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {


    public enum MissileTypes
    {
        ThinFastSpeed,
        mediamNormalSpeed,
        ThickSlowSpeed
    }

    [HideInInspector]
    public float SpeedOfMissile = 100f;


    public MissileTypes CurrentMissile;

    private Rigidbody rb;

    private GameObject player;

    private bool isMoving;

    public float speed;
  
    public float radius;
    public float power;
    public float homingSensitivity;
    public float FinalHomingSens;
    public float StayDelayTimeAfterFire;

    public GameObject target;

    public GameObject Explosion;
    public GameObject waterSplash;
    private bool Istrigger = false, BackToTimeScale = false;

    /// <summary>
    /// Number of triggers the missile currently overlaps, kept by OnTriggerEnter and OnTriggerExit.
    /// </summary>
    private int Colliders= 0 ;

    private float tempTimeScale, DistanceFormtarget;

    private float PrevDistance = 0f, timerCounter, FinalSpeed, DamageRange, MissileHitPower;

    private GameObject Cam2Obj;
    private missileFollowCamera missilefollowCamera;

    private Vector3 previousPosition;
    public LayerMask layerMask;


    private SoundManager soundManager;


    void Start()
    {
        speed = 5F;
        previousPosition = transform.position;
        isMoving = false;
        player = GameObject.FindGameObjectWithTag("Player");
        homingSensitivity = 0f;
        // The homing strength stays at 5 when there is no target; with a target it is recomputed
        // below.
        FinalHomingSens = 5f;

 
        radius = 25f;
        power = 2000f;

        soundManager = FindObjectOfType<SoundManager>();

        switch (CurrentMissile)
        {
            case MissileTypes.ThinFastSpeed:
                FinalSpeed = SpeedOfMissile;
                // Lifetimes are 4, 6 and 8 s by type. Hit power is read for the helicopter
                // selected in the main menu.
                Invoke("DestroyMissile", 4f);
                Invoke("StartMoving", StayDelayTimeAfterFire);
                MissileHitPower = ValuesSettingScript.instance.playerParameters[MainMenuManagerNew.currentSelectedheli].FastMissilePower;
                break;

            case MissileTypes.mediamNormalSpeed:
                FinalSpeed = SpeedOfMissile;
                Invoke("DestroyMissile", 6f);
                Invoke("StartMoving", StayDelayTimeAfterFire);
                MissileHitPower = ValuesSettingScript.instance.playerParameters[MainMenuManagerNew.currentSelectedheli].MediumMissilePower;
                break;

            case MissileTypes.ThickSlowSpeed:
                // Needs an object tagged Player that has a Rigidbody.
                FinalSpeed = SpeedOfMissile + player.GetComponent<Rigidbody>().velocity.magnitude;
                Invoke("DestroyMissile", 8f);
                Invoke("StartMoving", StayDelayTimeAfterFire);
                MissileHitPower = ValuesSettingScript.instance.playerParameters[MainMenuManagerNew.currentSelectedheli].SlowMissilePower;
                break;

        }

        print("stay delay time:   " + StayDelayTimeAfterFire);

        gameObject.GetComponent<Rigidbody>().useGravity = false;

        // After 0.4 s the collider becomes solid, whatever triggers it still overlaps.
        Invoke("ColliderTriggerFalse", 0.4F);

        // Closer targets and higher speeds give stronger homing. For a target 160 away,
        // distanceFactor is 100 + 60/5 = 112; at a distance of 40, it is 100 − 60/3 = 80.
        if (target != null)
        {
            float distanceToTarget = Vector3.Distance(this.gameObject.transform.position, target.transform.position);
            float distanceFactor;
            if (distanceToTarget > 100)
            {
                distanceFactor = 100f + ((distanceToTarget - 100) / 5f);
            }
            else
            {
                distanceFactor = 100f - ((100 - distanceToTarget) / 3f);
            }

            float speedFactor;
            if(FinalSpeed > 100)
            {
                speedFactor = 100f + (FinalSpeed - 100 )*2;
            }
            else
            {
                speedFactor = 100f - (100 - FinalSpeed) * 1f;
            }

            // At speed 100 the speedFactor is 100, so 160 away gives 100/112·15 ≈ 13.4 and 40 away
            // gives 18.75; a speed of 120 raises the speedFactor to 140.
            FinalHomingSens = (100f/distanceFactor * 15f * speedFactor) / 100f;
        }
       
    }


    void CheckCollision(Vector3 prevPos)
    {
        RaycastHit hit;

        // Casting from the last physics position to the current one catches thin objects that the
        // missile moved past between steps.
        Vector3 dir = transform.position - prevPos;
        Ray ray = new Ray(prevPos, dir);
        float dist = Vector3.Distance(transform.position, prevPos);

        if (Physics.Raycast(ray, out hit, dist, layerMask))
        {
            // The missile is snapped to the hit point and stops, and the collision callbacks then
            // handle the impact.
            transform.position = hit.point;

            isMoving = false;
        }
    }


        public void ApplyDmage()
        {


        // The damage radius is 7, 10 or 14 by type; the default of 6 covers any value outside
        // these three.
        switch (CurrentMissile)
        {
            case MissileTypes.ThinFastSpeed:
                DamageRange = 7f;

                break;

            case MissileTypes.mediamNormalSpeed:
                DamageRange = 10f;

                break;

            case MissileTypes.ThickSlowSpeed:
                DamageRange = 14f;

                break;

            default:
                DamageRange = 6f;
                break;

        }

        Collider[] colliders = Physics.OverlapSphere(gameObject.transform.position, DamageRange);

        for (int i = 0; i < colliders.Length; i++)
        {
            // Every collider that carries EnemyTankAI inside the radius gets ApplyDamage with this
            // type's hit power, then OnHit.
            if(colliders[i].GetComponent<EnemyTankAI>())
            {
                colliders[i].GetComponent<EnemyTankAI>().ApplyDamage(MissileHitPower);
                colliders[i].GetComponent<EnemyTankAI>().OnHit();
            }
        }
    }

    void StartMoving()
    {
        isMoving = true;
    }

    void ColliderTriggerFalse()
    {
        gameObject.GetComponent<BoxCollider>().isTrigger = false;
    }

    void Update()
    {
       
        if (isMoving)
        {
            // moving to the prey       
            if (target != null)
            {
                // The homing strength eases from 0 toward FinalHomingSens, and the turn rate of
                // the Slerp scales with it, so the missile turns gently at first.
                homingSensitivity = Mathf.Lerp(homingSensitivity, FinalHomingSens, Time.deltaTime * 15f);
                Vector3 relativePos = target.transform.position - transform.position;
                Quaternion tempRotation = Quaternion.LookRotation(relativePos);
                transform.rotation = Quaternion.Slerp(transform.rotation, tempRotation, homingSensitivity * Time.deltaTime);

                DistanceFormtarget = Vector3.Distance(transform.position, target.transform.position);
               
            }

            // Speed eases from 5 toward FinalSpeed, covering about 5·deltaTime of the gap each
            // frame; at 60 fps that is roughly 8% per frame.
            speed = Mathf.Lerp(speed, FinalSpeed, Time.deltaTime * 5f);

            transform.Translate(0, 0, speed * Time.deltaTime, Space.Self);
        }
    }

    void FixedUpdate()
    {
        CheckCollision(previousPosition);
        previousPosition = transform.position;
    }


    void OnCollisionEnter(Collision other)
    {
        // Hits on the player, on other projectiles and on temp-tagged objects are ignored
        // entirely: no sound, no damage and no destruction.
        if(other.gameObject.CompareTag("Player")|| other.gameObject.CompareTag("temp")||
            other.gameObject.CompareTag("bullet") || other.gameObject.CompareTag("missile"))
        {
            return;
        }

        switch (CurrentMissile)
        {
            case MissileTypes.ThinFastSpeed:
                soundManager.PlayMissileFireSound(1);
                break;

            case MissileTypes.mediamNormalSpeed:
                soundManager.PlayMissileFireSound(2);
                break;

            case MissileTypes.ThickSlowSpeed:
                soundManager.PlayMissileFireSound(3);
                break;


        }


        if (other.gameObject.CompareTag("enemy") || other.gameObject.CompareTag("tank") || other.gameObject.CompareTag("enemyheli"))
        {
            tempTimeScale = Time.timeScale;
            BackToTimeScale = true;


            // Only an enemy whose health is already at or below zero is broken up: each child gets
            // a Rigidbody and a BoxCollider (unless the parent is tagged watchtower) and is made
            // heavy and slow to spin.
            if (other.gameObject.GetComponent<EnemyTankAI>().health <= 0)
            {               
                int childCount = other.gameObject.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    GameObject tempObj = other.gameObject.transform.GetChild(i).transform.gameObject;

                    if (tempObj.GetComponent<Rigidbody>() == null && other.gameObject.tag != "watchtower")
                    {
                        tempObj.AddComponent<Rigidbody>();
                        tempObj.AddComponent<BoxCollider>();
                    }

                    tempObj.GetComponent<Rigidbody>().mass = 60;
                    tempObj.GetComponent<Rigidbody>().angularDrag = 10;
                }

                // Clearing the tag stops the broken enemy from matching the enemy, tank or
                // enemyheli tags again.
                if (other.gameObject.CompareTag("tank") || other.gameObject.CompareTag("enemyheli") || other.gameObject.CompareTag("enemy"))
                {
                    other.gameObject.tag = "Untagged";
                }

            }
        }

        if (gameObject.GetComponent<AudioSource>() != null)
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
        if (Cam2Obj != null)
        {
            Cam2Obj.transform.LookAt(gameObject.transform);
        }

        // Area damage is applied only when the object hit has no EnemyTankAI of its own.
        if (!other.gameObject.GetComponent<EnemyTankAI>())
        {
            ApplyDmage();
        }


        DestroyMissile();
    }

    void DestroyMissile()
    {
        // Cancelling the lifetime Invoke keeps a collision-driven call from running a second time
        // when that timer ends.
        CancelInvoke("DestroyMissile");
        if (Explosion != null)
            Instantiate(Explosion, transform.position, Quaternion.identity);

        isMoving = false;

        soundManager.PlayBlastSound(gameObject.transform);

        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
            {
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
            }
        }

        // The first two children are hidden, so the missile prefab needs at least two.
        gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        gameObject.transform.GetChild(1).transform.gameObject.SetActive(false);

        // The object lingers for 1.5 s, with its body asleep and its collider disabled so that no
        // further collisions arrive.
        Destroy(gameObject, 1.5f);
        gameObject.GetComponent<Rigidbody>().Sleep();
          gameObject.GetComponent<BoxCollider>().enabled = false;

        // Time scale is reset to normal on every detonation.
        Time.timeScale = 1;
    }

    void camSwitch()
    {
       // When the cam2 camera is active, this switches back to the main camera, resets the time
       // scale and restores the follow camera's distance.
       if (GameObject.FindGameObjectWithTag("cam2").GetComponent<Camera>().enabled)
       {
           GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
           GameObject.FindGameObjectWithTag("cam2").GetComponent<Camera>().enabled = false;
           Time.timeScale = 1;

            if (missilefollowCamera != null)
           {
               missilefollowCamera.distance = PrevDistance;
           }
       }
    }

    void OnTriggerExit(Collider other)
    {
        // The collider turns solid once the missile has left every trigger it entered.
        Colliders = Colliders - 1;

        if (Colliders <= 0)
        {
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Colliders = Colliders + 1;
    }
}
