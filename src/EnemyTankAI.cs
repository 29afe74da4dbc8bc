/*
 * Controls one enemy unit: a tank, tower, warship, helicopter, soldier, turret or similar, told
 * apart by name substring and tag. Start reads the firing range and health from the shared
 * ValuesSettingScript, caches scene references and sets the first distance-based renderer state.
 * Each Update fires rockets or bullets at the player when in range; otherwise it fires at ally
 * objects that FixedUpdate collects with a sphere scan about once a second. Hits from collisions,
 * particles or the public methods go through ApplyDamage, then OnHit, which runs the destruction
 * sequence once when health reaches zero. OnGUI draws a marker arrow and a health bar over visible
 * targets.
 */
#pragma warning disable 0168
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyTankAI : MonoBehaviour
{
    #region variables are declared and initialised

    public bool IsWarship;
    /// <summary>
    /// Gates all firing in Update, whether at the player or at allies; OnHit clears it when the
    /// unit is destroyed.
    /// </summary>
    public bool IsFire;
    /// <summary>
    /// When set, every rocket spawned from this unit gets its EnemyRocket.IsGuidedMissile flag
    /// turned on.
    /// </summary>
    public bool IsHasGuidedMissile;
    /// <summary>
    /// Counted into gameManager.RequiredSupples in Awake; on destruction a supplies object is
    /// spawned at this unit's position.
    /// </summary>
    public bool isHaveSupplies;
    /// <summary>
    /// On the first hit, the first child tagged "enemyheli" is detached and its AI, spline movement
    /// and collider are switched on.
    /// </summary>
    public bool IsHaveHeli;

    /// <summary>
    /// Chooses which projectile each fire point spawns per volley, in both the player and the ally
    /// firing paths.
    /// </summary>
    public enum Weapon
    {
        Rocket,
        bullets
    };

    public Weapon currentWeapon;
    public GameObject Rocket;
    public GameObject Explosion;
    public GameObject SmokeEffect;
    public GameObject supplies;
    /// <summary>
    /// Each fire point gets one projectile per volley; with an empty array the unit never fires at
    /// the player.
    /// </summary>
    public GameObject[] Firepoints;
    GameObject Player;
    GameObject EnemyBulletprefab;
    /// <summary>
    /// Seconds between volleys. In bullets mode it is overwritten with 0.75 after the first volley
    /// at the player.
    /// </summary>
    public float fireDelayTime;

    private bool isPlayerDetected = true;

    /// <summary>
    /// Range for firing at the player and radius of the ally scan. SetValues overwrites it by name,
    /// and the first missile hit can enlarge it.
    /// </summary>
    public float FiringDistanceFromPlayer = 100;
    /// <summary>
    /// radius and power are overwritten in Start with 15 and 2000 and used only by the explosion in
    /// ApplyPhysics.
    /// </summary>
    public float radius;
    public float power;
    public float bulletHitDamage;
    /// <summary>
    /// Refreshed each Update during gameplay; FixedUpdate's LOD check and OnCollisionEnter read the
    /// last value stored.
    /// </summary>
    float distance;
    /// <summary>
    /// Fire timer shared by both weapons and both target kinds; reset to zero on each volley.
    /// </summary>
    float daltaTime;
    float LODDaltaTIme;
    /// <summary>
    /// Advances only in Update while the player is out of range; FixedUpdate rescans allies once it
    /// reaches one second.
    /// </summary>
    float ScanningDaltaTime;
    /// <summary>
    /// Distance under which child meshes are shown; hidden again only beyond this plus 10.
    /// </summary>
    float LODDistance;
    float LODScandelay;
    Camera CurrentCamera;
    public Texture2D healthBar;
    public Texture2D arrowdown;
    public float TotalHealth;
    public float health;
    GameManager gameManager;
    ValuesSettingScript valuesSettingScript;
    Material BlackMaterial;

    int AfterCountFrameNumber = 10;
    /// <summary>
    /// Rebuilt by each scan; only the entry at index 0 is ever targeted.
    /// </summary>
    List<GameObject> AlliesObjects = new List<GameObject>();
    [HideInInspector]
    public bool isDestroyed;
    /// <summary>
    /// Guards the destruction sequence in OnHit so it runs only once, even if hits keep arriving.
    /// </summary>
    bool Onetime;
    /// <summary>
    /// RenderEnable is the wanted mesh state and isRenderEnabled the state last applied; ApplyLOD
    /// acts only when they differ.
    /// </summary>
    bool RenderEnable;
    bool isRenderEnabled;
    /// <summary>
    /// Once set, the health bar is drawn regardless of distance or tag.
    /// </summary>
    bool isFirstTimeHit;
    /// <summary>
    /// Decides whether destruction decrements a category counter; AutoBulletToEnemy clears it and
    /// BulletHitToEnemy sets it again.
    /// </summary>
    bool isShouldCountTarget;
    SoundManager soundManager;
    float bombDamage;

    #endregion
    #region method Awake()

    /// <summary>
    /// Awake runs before any Start, so the supplies count is registered with the GameManager before
    /// play begins.
    /// </summary>
    void Awake()
    {
        isShouldCountTarget = true;
        gameManager = FindObjectOfType<GameManager>();

        if (isHaveSupplies)
        {
            gameManager.RequiredSupples++;
        }
    }
    #endregion
    #region method Start()
    void Start()
    {
        // Must be fetched before SetValues, which reads its per-type range and health values.
        valuesSettingScript = FindObjectOfType<ValuesSettingScript>();

        SetValues();


        Player = GameObject.FindGameObjectWithTag("Player");

        CurrentCamera = GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent<Camera>();

        // Taken after SetValues so the unit starts at the health chosen for its type.
        health = TotalHealth;

        // These assignments replace any values set in the Inspector.
        radius = 15;
        power = 2000;
        soundManager = FindObjectOfType<SoundManager>();
        BlackMaterial = Resources.Load("BlackMaterial") as Material;

        if (healthBar == null)
        {
            healthBar = Resources.Load("HealthBar") as Texture2D;
        }

        // Damage per bullet and per bomb comes from the player helicopter chosen in the menu,
        // indexed by MainMenuManagerNew.currentSelectedheli.
        bulletHitDamage = valuesSettingScript.playerParameters[MainMenuManagerNew.currentSelectedheli].Bulletpower;

        // Initial distance so the first renderer state can be chosen before any Update runs.
        distance = Vector3.Distance(transform.position, Player.transform.position);
        bombDamage = valuesSettingScript.playerParameters[MainMenuManagerNew.currentSelectedheli].BombPower;

        if (gameObject.GetComponent<MapMarker>())
        {
            gameObject.GetComponent<MapMarker>().markerSize = 15;

        }
        else
        {
            gameObject.AddComponent<MapMarker>();
        }

        arrowdown = Resources.Load("arrowdown") as Texture2D;
        isFirstTimeHit = false;

        // Tanks are kept kinematic while alive; OnHit makes them non-kinematic when they are
        // destroyed.
        if (gameObject.CompareTag("tank") || transform.name.Contains("Tank"))
        {
            if (gameObject.GetComponent<Rigidbody>())
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;

            }

        }
        // Destruction moves the object back to the Default layer.
        gameObject.layer = LayerMask.NameToLayer("enemy");
        EnemyBulletprefab = Resources.Load("Bullets/BulletForEnemy") as GameObject;
        AfterCountFrameNumber = Random.Range(7, 14);

        if (valuesSettingScript.LODForEnemy == 0)
        {
            // A zero setting derives the distance from the missile auto-detection distance: with
            // 40 it is 40 + 15 + 20 = 75.
            LODDistance = valuesSettingScript.playerParameters[MainMenuManagerNew.currentSelectedheli].AutoDetectionDistanceForMissile + 15f + valuesSettingScript.playerParameters[MainMenuManagerNew.currentSelectedheli].AutoDetectionDistanceForMissile / 2;
        }
        else
        {
            LODDistance = valuesSettingScript.LODForEnemy;
        }

        print("LOD Distance for enemy is:   " + LODDistance);

        // A random interval for each enemy spreads the LOD checks over different physics steps.
        LODScandelay = Random.Range(0.5f, 0.8f);
        LODDaltaTIme = 0f;

        //disable mesh if far away
        if (distance <= LODDistance)
        {
            isRenderEnabled = false;
        }
        else
        {
            isRenderEnabled = true;
        }

        // The 10-unit gap gives hysteresis: a unit hovering near LODDistance does not flicker
        // between shown and hidden.
        if (distance <= LODDistance)
        {
            RenderEnable = true;
            ApplyLOD();
        }
        else if (distance > LODDistance + 10)
        {
            RenderEnable = false;
            ApplyLOD();
        }
    }

    /// <summary>
    /// Picks range and health by the first name substring that matches, so order matters: "Boss
    /// Tank" is tested before "Heavy Tank". A "Truck" or a name that matches none keeps its
    /// Inspector values.
    /// </summary>
    private void SetValues()
    {
        if (transform.name.Contains("WatchTower"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceTower;
            TotalHealth = valuesSettingScript.TotalHealthTower;
        }
        else if (transform.name.Contains("Enemy Heli"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceHeli;
            TotalHealth = valuesSettingScript.TotalHealthHeli;
        }
        else if (transform.name.Contains("Boss Tank"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceBossTank;
            TotalHealth = valuesSettingScript.TotalHealthBossTank;
        }
        else if (transform.name.Contains("Heavy Tank"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceTank;
            TotalHealth = valuesSettingScript.TotalHealthTank;
        }
        else if (transform.name.Contains("Boats Bullet"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceBoats;
            TotalHealth = valuesSettingScript.TotalHealthBoats;
        }
        else if (transform.name.Contains("Warship HighPower"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceWarshipHigh;
            TotalHealth = valuesSettingScript.TotalHealthWarshipHigh;
        }
        else if (transform.name.Contains("Warship Mediam"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceWarshipMed;
            TotalHealth = valuesSettingScript.TotalHealthWarshipMed;
        }
        else if (transform.name.Contains("Soldier"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceSoldier;
            TotalHealth = valuesSettingScript.TotalHealthSoldier;
        }
        else if (transform.name.Contains("Turret"))
        {
            FiringDistanceFromPlayer = valuesSettingScript.FiringDistanceTurrets;
            TotalHealth = valuesSettingScript.TotalHealthTurrets;
        }
        else if (transform.name.Contains("Truck"))
        {
        }
    }

    #endregion
    #region method Update

    void Update()
    {
        #region if player Object and GameManager are Null

        // Nothing moves, fires or scans outside the GamePlay state or once the player object is
        // gone.
        if (Player == null || gameManager.CurrentGameState != GameManager.GameState.GamePlay)
        {
            return;
        }
        #endregion

        distance = Vector3.Distance(transform.position, Player.transform.position);

        #region if Enemymissiles are On

        if ((distance < FiringDistanceFromPlayer) && IsFire)
        {
            // Rockets leave the fire points 0.15 s apart; bullets from all points leave in the
            // same frame.
            if (currentWeapon == Weapon.Rocket && Firepoints.Length > 0)
            {
                daltaTime += Time.deltaTime;
                if (daltaTime >= fireDelayTime)
                {
                    daltaTime = 0f;

                    StartCoroutine(FireStart(0.15f));


                }
            }

            else if (currentWeapon == Weapon.bullets && Firepoints.Length > 0)
            {
                daltaTime += Time.deltaTime;

                if (daltaTime >= fireDelayTime)
                {
                    daltaTime = 0f;

                    StartCoroutine(FireStart(0.0f));
                    // After the first bullet volley the interval is fixed at 0.75 s, whatever was
                    // set before.
                    fireDelayTime = 0.75f;
                }
            }
        }

        #endregion

        #region player is beyond firing distance then enemies fire at allies

        else if (IsFire)
        {
            // This branch runs only when the player is out of range, so ally scans happen only
            // then.
            ScanningDaltaTime += Time.deltaTime;
            if (AlliesObjects.Count > 0)
            {
                daltaTime += Time.deltaTime;

                if (daltaTime >= fireDelayTime)
                {
                    // A destroyed ally leaves a null at index 0. Rescanning at once without
                    // resetting daltaTime lets the next frame fire at the new first ally.
                    if (AlliesObjects[0] != null)
                    {
                        // The whole unit turns toward the ally, unlike the player path, which
                        // turns only the fire points.
                        gameObject.transform.LookAt(AlliesObjects[0].transform);
                        daltaTime = 0f;
                        for (int i = 0; i < Firepoints.Length; i++)
                        {
                            if (currentWeapon == Weapon.Rocket)
                            {
                                GameObject TempObj = Instantiate(Rocket);
                                if (IsHasGuidedMissile)
                                {
                                    TempObj.transform.GetComponent<EnemyRocket>().IsGuidedMissile = true;
                                }
                                TempObj.transform.position = Firepoints[i].transform.position;
                                TempObj.transform.LookAt(AlliesObjects[0].transform.position);
                            }
                            else if (currentWeapon == Weapon.bullets)
                            {
                                Firepoints[i].transform.LookAt(AlliesObjects[0].transform.position);


                                // Bullets aimed at allies start 3 units above the fire point and
                                // are then pointed at the ally.
                                Vector3 FirepointsPos = new Vector3(Firepoints[i].transform.position.x, Firepoints[i].transform.position.y + 3.0f, Firepoints[i].transform.position.z);
                                GameObject bulletsObj = Instantiate(EnemyBulletprefab,
                                    FirepointsPos, Firepoints[i].transform.rotation);

                                bulletsObj.transform.LookAt(AlliesObjects[0].transform.position);
                            }
                        }
                    }
                    else
                    {
                        scanAgain();
                    }
                }
            }
        }
        #endregion
    }
    #endregion

    #region method FixedUpdate()
    void FixedUpdate()
    {
        #region if ScanningDaltaTime is more or equal to 1 then scans for allies in firing distance

        // Periodic ally scan; only colliders carrying an AlliesScript are kept.
        if (ScanningDaltaTime >= 1f)
        {
            ScanningDaltaTime = 0;
            AlliesObjects.Clear();
            Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, FiringDistanceFromPlayer);

            for (int i = 0; i < cols.Length; i++)
            {
                if (cols[i].GetComponent<AlliesScript>())
                {
                    AlliesObjects.Add(cols[i].transform.gameObject);
                }
            }
        }

        #endregion

        #region LOD check by distance

        // LOD is checked once every LODScandelay seconds, using the distance stored by Update.
        if (LODDaltaTIme < LODScandelay)
        {
            LODDaltaTIme += Time.deltaTime;

        }
        else
        {
            LODDaltaTIme = 0f;
            // Same hysteresis as in Start: shown within LODDistance, hidden beyond LODDistance +
            // 10, unchanged in between.
            if (distance <= LODDistance)
            {
                RenderEnable = true;
                ApplyLOD();
            }
            else if (distance > LODDistance + 10)
            {
                RenderEnable = false;
                ApplyLOD();
            }
        }

        #endregion
    }
    #endregion
    #region method scanAgain()

    /// <summary>
    /// Same scan as in FixedUpdate, run on demand when the current target is gone; it also restarts
    /// the scan timer.
    /// </summary>
    void scanAgain()
    {
        ScanningDaltaTime = 0;
        AlliesObjects.Clear();
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, FiringDistanceFromPlayer);

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].GetComponent<AlliesScript>())
            {
                AlliesObjects.Add(cols[i].transform.gameObject);
            }
        }
    }
    #endregion
    #region Method FireStart()

    /// <summary>
    /// Spawns one projectile per fire point, waiting delay seconds after each; each aims at the
    /// player's position at its spawn time.
    /// </summary>
    IEnumerator FireStart(float delay)
    {
        for (int i = 0; i < Firepoints.Length; i++)
        {
            if (currentWeapon == Weapon.Rocket)
            {
                GameObject rocketobj = Instantiate(Rocket);
                if (IsHasGuidedMissile)
                {
                    rocketobj.transform.GetComponent<EnemyRocket>().IsGuidedMissile = true;
                }
                rocketobj.transform.position = Firepoints[i].transform.position;
                rocketobj.transform.LookAt(Player.transform.position);
            }
            else if (currentWeapon == Weapon.bullets)
            {
                // The fire point itself is turned toward the player so the bullet inherits its
                // rotation.
                Firepoints[i].transform.LookAt(Player.transform.position);

                Instantiate(EnemyBulletprefab, Firepoints[i].transform.position, Firepoints[i].transform.rotation);

            }

            yield return new WaitForSeconds(delay);
        }
    }

    #endregion
    #region Method ApplyLOD()

    /// <summary>
    /// Toggles the MeshRenderer on this object and all its descendants only on a change of state,
    /// so repeated calls with the same wish do nothing.
    /// </summary>
    void ApplyLOD()
    {
        if (RenderEnable && !isRenderEnabled)
        {
            isRenderEnabled = true;
            Transform[] components = GetComponentsInChildren<Transform>();


            foreach (Transform child in components)
            {
                if (child.transform.gameObject.GetComponent<MeshRenderer>())
                {
                    child.transform.gameObject.GetComponent<MeshRenderer>().enabled = true;
                }
            }

        }
        else if (!RenderEnable && isRenderEnabled)
        {
            isRenderEnabled = false;
            Transform[] components = GetComponentsInChildren<Transform>();


            foreach (Transform child in components)
            {
                if (child.transform.gameObject.GetComponent<MeshRenderer>())
                {
                    child.transform.gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
    }
    #endregion
    #region Method OnCollosionEnter()

    // The object that you are colliding with must have the following component:
    // - Must not be marked as trigger must have collider & rigidbody

    void OnCollisionEnter(Collision other)
    {
        // MissileScript.ApplyDmage handles the missile's damage; the missile is then frozen and
        // its BoxCollider disabled so it cannot hit again.
        if (other.gameObject.CompareTag("missile"))
        {
            other.gameObject.GetComponent<MissileScript>().ApplyDmage();
            if ((other.gameObject.GetComponent<Rigidbody>() != null))
            {
                other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            if (!isFirstTimeHit)
            {
                isFirstTimeHit = true;
                // A first hit from beyond range extends the range so the unit fires back: at
                // distance 130 with range 100 it becomes 145.
                if (distance > FiringDistanceFromPlayer)
                {
                    FiringDistanceFromPlayer = distance + 15f;
                }

                if (IsHaveHeli)
                {
                    Transform[] components = GetComponentsInChildren<Transform>();

                    foreach (Transform child in components)
                    {
                        if (child.transform.gameObject.CompareTag("enemyheli"))
                        {
                            child.transform.gameObject.transform.parent = null;
                            child.transform.gameObject.GetComponent<EnemyTankAI>().enabled = true;
                            child.transform.gameObject.GetComponent<SWS.splineMove>().enabled = true;
                            child.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                            break;
                        }
                    }
                }
            }
        }
        else if (other.gameObject.CompareTag("bullet"))
        {
            // A bullet collision deals full bullet damage and may trigger destruction through
            // OnHit.
            ApplyDamage(bulletHitDamage);
            OnHit();
            if (!isFirstTimeHit)
            {
                isFirstTimeHit = true;
            }
        }
    }
    #endregion

    #region Method AutoBulletToEnemy(string AmmoTag)

    /// <summary>
    /// A quarter of bullet damage, and a kill made this way is not counted in the category
    /// counters.
    /// </summary>
    public void AutoBulletToEnemy(string AmmoTag)
    {
        if (AmmoTag == "bullet")
        {
            isShouldCountTarget = false;
            ApplyDamage(bulletHitDamage / 4f);
            OnHit();
        }
    }
    #endregion

    #region BulletHitToEnemy()

    /// <summary>
    /// Full-damage entry point that also turns counting back on; any tag other than "bullet" or
    /// "bomb" does nothing.
    /// </summary>
    public void BulletHitToEnemy(string AmmoTag)
    {
        isShouldCountTarget = true;
        if (AmmoTag == "bullet")
        {
            ApplyDamage(bulletHitDamage);
            OnHit();
        }

        else if (AmmoTag == "bomb")
        {
            ApplyDamage(bombDamage);
            OnHit();
        }

    }
    #endregion
    #region Trigger"ParticleCollision" for Enemy Hit

    // The object that you are colliding with must have the following component:
    // - Must not be marked as trigger & collider component

    void OnParticleCollision()
    {
        // Each particle collision deals full bullet damage.
        ApplyDamage(bulletHitDamage);

        OnHit();
    }
    #endregion
    #region method ApplyDamage()

    /// <summary>
    /// Clamps health at zero but never destroys; callers follow it with OnHit, which checks for
    /// zero health.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        health -= damage;
        if (health < 0)
        {
            health = 0;
        }
    }
    #endregion
    #region Method ApplyPhysics()

    /// <summary>
    /// Gives every mesh child a BoxCollider and a 50-mass Rigidbody so the pieces scatter, then
    /// pushes every rigidbody within radius with an upward modifier of 3.
    /// </summary>
    void ApplyPhysics()
    {
        Transform[] components = GetComponentsInChildren<Transform>();

        foreach (Transform child in components)
        {
            if (child.transform.gameObject.GetComponent<MeshRenderer>())
            {
                child.transform.gameObject.AddComponent<BoxCollider>();
                child.transform.gameObject.AddComponent<Rigidbody>();

                child.transform.gameObject.GetComponent<Rigidbody>().mass = 50f;
                child.transform.gameObject.GetComponent<Rigidbody>().angularDrag = 10f;
            }
        }

        if (gameObject.CompareTag("tank"))
        {
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }


        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
        }
    }
    #endregion
    #region Method destroyObj()

    /// <summary>
    /// Removes the whole unit after a delay; tanks use 5 s so the debris can settle first.
    /// </summary>
    IEnumerator destroyObj(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
    #endregion
    #region method OnHit()

    /// <summary>
    /// Called after each hit. The first hit releases a carried helicopter; at zero health it runs
    /// the destruction sequence once.
    /// </summary>
    public void OnHit()
    {
        if (!isFirstTimeHit)
        {
            isFirstTimeHit = true;
            if (IsHaveHeli)
            {
                Transform[] components = GetComponentsInChildren<Transform>();

                foreach (Transform child in components)
                {
                    if (child.transform.gameObject.CompareTag("enemyheli"))
                    {
                        child.transform.gameObject.transform.parent = null;
                        child.transform.gameObject.GetComponent<EnemyTankAI>().enabled = true;
                        child.transform.gameObject.GetComponent<SWS.splineMove>().enabled = true;
                        child.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                        break;
                    }
                }
            }
        }
        // Onetime makes this block run once; later hits on a destroyed unit change nothing.
        if (health <= 0 && !Onetime)
        {
            isDestroyed = true;
            if (SmokeEffect != null)
            {
                SmokeEffect.SetActive(true);
            }
            gameObject.layer = LayerMask.NameToLayer("Default");

            // The reward is based on the unit's full health, not on the damage dealt.
            valuesSettingScript.SetDestroyReward(TotalHealth);
            Onetime = true;
            IsFire = false;

            #region Tanks

            // Ground units break into physics pieces and are removed 5 s later.
            if (gameObject.CompareTag("enemy") || gameObject.CompareTag("tank") ||
                transform.name.Contains("Tank") || gameObject.CompareTag("truck"))
            {
                StartCoroutine(destroyObj(5f));

                if (gameObject.GetComponent<Rigidbody>() != null)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;

                }
                if (gameObject.GetComponent<BoxCollider>())
                {
                    gameObject.GetComponent<BoxCollider>().isTrigger = false;
                }

                ApplyPhysics();
            }

            #endregion

            else if (gameObject.CompareTag("warship") || gameObject.CompareTag("enemyheli"))
            {
                // Warships and enemy helicopters lose all constraints and become triggers so they
                // fall, then are removed after 2 s.
                Destroy(gameObject, 2f);

                if (gameObject.GetComponent<Rigidbody>() != null)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.GetComponent<BoxCollider>().isTrigger = true;
                }
            }

            else if (gameObject.CompareTag("watchtower"))
            {
                if (gameObject.GetComponent<Rigidbody>() != null)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                // A watchtower stays in the scene but loses its last child object.
                Destroy(gameObject.transform.GetChild(transform.childCount - 1).transform.gameObject);
            }

            else if (gameObject.CompareTag("antenna") || gameObject.CompareTag("turret"))
            {
                if (gameObject.GetComponent<Rigidbody>() != null)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }

            if (transform.name.Contains("Soldier"))
            {
                Destroy(this.gameObject, 3f);
                IsFire = false;
                // Switches the soldier's animator, on its first child, to state 1 before removal
                // after 3 s.
                gameObject.transform.GetChild(0).transform.gameObject.GetComponent<Animator>().SetInteger("state", 1);
            }

            if (gameObject.CompareTag("tempenemy"))
            {
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                Destroy(gameObject, 2f);
            }

            if (isHaveSupplies)
            {
                //If supplies are not assigned then assign it
                if (supplies == null)
                    supplies = Resources.Load("Supplies") as GameObject;

                //Generate Position for new Supplies
                float HeightOfContanerInHeli;
                // The supplies spawn height is clamped to the current level's helicopter height
                // range, indexed from level 1. With min 10 and max 50: y 5 gives 14, y 60 gives
                // 52, y 20 gives 23.
                if (gameObject.transform.position.y <=
                    ValuesSettingScript.instance.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1].MinHeliHeight)
                {
                    HeightOfContanerInHeli =
                        ValuesSettingScript.instance.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1].MinHeliHeight +
                        4;
                }
                else if (gameObject.transform.position.y >=
                         ValuesSettingScript.instance.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1]
                             .maxHeliHeight)
                {
                    HeightOfContanerInHeli =
                        ValuesSettingScript.instance.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1].maxHeliHeight +
                        2;
                }
                else
                {
                    HeightOfContanerInHeli = gameObject.transform.position.y + 3;
                }

                Vector3 suppliesPosition = new Vector3(gameObject.transform.position.x, HeightOfContanerInHeli,
                    gameObject.transform.position.z);

                //Create supplies in scene
                Instantiate(supplies,
                    suppliesPosition, Quaternion.identity);
            }

            #region if not tempEnemy the count is decrease in categroy of enemy

            // Decrements the counter for this unit's category; unknown tags are only printed.
            if (!gameObject.CompareTag("tempenemy") && !gameObject.CompareTag("Untagged") && isShouldCountTarget)
            {
                switch (gameObject.tag)
                {
                    case "tank":
                        valuesSettingScript.setNumberOfTanks();
                        break;
                    case "enemy":
                        valuesSettingScript.setNumberOfEnemis();
                        break;
                    case "watchtower":
                        valuesSettingScript.setNumberOfCheckPosts();
                        break;
                    case "warship":
                        valuesSettingScript.setNumberOfWarships();
                        break;
                    case "enemyheli":
                        valuesSettingScript.setNumberOfHelis();
                        break;
                    case "antenna":
                        valuesSettingScript.setNumberOfAntinas();
                        break;
                    case "turret":
                        valuesSettingScript.setNumberOfTurrets();
                        break;
                    case "truck":
                        valuesSettingScript.SetNumberOfTrucks();
                        break;
                    default:
                        print("Invalid tag: " + gameObject.tag);
                        break;
                }
            }
            // Retagging as Untagged keeps the unit out of tag-based checks and the counting above.
            gameObject.tag = "Untagged";

            #endregion

            #region if - it has spline move it stop the movement

            // Stops any spline movement so the wreck stays where it was destroyed.
            if (gameObject.GetComponent<SWS.splineMove>() != null)
            {
                gameObject.GetComponent<SWS.splineMove>().Stop();
                gameObject.GetComponent<SWS.splineMove>().speed = 0;
                gameObject.GetComponent<SWS.splineMove>().enabled = false;
            }

            #endregion
            #region when tanks are destroyed sound is played

            FindObjectOfType<SoundManager>().PlayBlastSound(gameObject.transform);


            if (Explosion != null)
            {
                Explosion.SetActive(true);

            }

            // Blackens the root mesh and every child mesh to show a burnt wreck.
            if (gameObject.GetComponent<MeshRenderer>() != null)
            {
                gameObject.GetComponent<MeshRenderer>().material = BlackMaterial;
            }
            Transform[] components = GetComponentsInChildren<Transform>();

            foreach (Transform child in components)
            {
                if (child.transform.gameObject.GetComponent<MeshRenderer>())
                {
                    for (int j = 0; j < child.transform.gameObject.GetComponent<MeshRenderer>().materials.Length; j++)
                    {

                    }
                    child.transform.gameObject.GetComponent<MeshRenderer>().material = BlackMaterial;
                }

            }
            #endregion
            #region Marker are removed from Map

            // The marker is hidden and the collider disabled so the wreck no longer shows on the
            // map or takes collisions.
            if (gameObject.GetComponent<MapMarker>() != null)
            {
                gameObject.GetComponent<MapMarker>().enabled = false;
                gameObject.GetComponent<MapMarker>().hide();
                gameObject.GetComponent<MapMarker>().markerSize = 0;

            }
            if (gameObject.GetComponent<BoxCollider>())
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;

            }
            #endregion
        }
    }
    #endregion

    #region UI
    /// <summary>
    /// Draws the arrow and health bar for tanks, watchtowers, warships and enemy helicopters within
    /// range + 40, and for any unit once hit; otherwise the call passes false and draws nothing.
    /// </summary>
    void OnGUI()
    {
        if (gameManager.CurrentGameState != GameManager.GameState.GamePlay)
        {
            return;
        }

        if ((Vector3.Distance(transform.position, Player.transform.position) <= FiringDistanceFromPlayer + 40
             && (gameObject.CompareTag("tank")
             || gameObject.CompareTag("watchtower") || gameObject.CompareTag("warship") ||
             gameObject.CompareTag("enemyheli"))) || isFirstTimeHit)
        {
            DrawTargetLockon(gameObject.transform, true);
        }
        else if (isFirstTimeHit)
        {
            DrawTargetLockonForTempEnemies(gameObject.transform, true);
        }
        else
        {
            DrawTargetLockonForTempEnemies(gameObject.transform, false);
        }
    }
    #endregion
    #region method DrawTargetLockon()
    void DrawTargetLockon(Transform aimtarget, bool locked)
    {
        // A dot product above 0.5 means the target lies within about 60 degrees of the camera's
        // forward, so targets behind or far to the side are not drawn.
        if (CurrentCamera.enabled == true)
        {
            Vector3 heading = (aimtarget.position - CurrentCamera.transform.position).normalized;
            float direction = Vector3.Dot(heading, CurrentCamera.transform.forward);

            if (direction > 0.5f)
            {
                Vector3 position = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);

                if (locked)
                {
                    if (!isDestroyed)
                    {
                        // Screen y is flipped because GUI space starts at the top left.
                        // TotalHealth / TotalHealth is 1, so the arrow is always 0.06 of its
                        // texture width.
                        GUI.DrawTexture(new Rect(position.x - arrowdown.width / 30f,
                            Screen.height - position.y - ((arrowdown.height / 45f) * 7),
                            arrowdown.width * (TotalHealth / TotalHealth * 0.06f), arrowdown.height * 0.05f), arrowdown);
                    }
                    
                        // The width follows remaining health: 50 of 200 gives 0.25 × 0.2 = 0.05 of
                        // the texture width, and zero health draws an empty bar.
                        GUI.DrawTexture(new Rect(position.x - healthBar.width / 10f,
                        Screen.height - position.y - ((healthBar.height / 5f) * 7),
                        healthBar.width * (health / TotalHealth * 0.2f), healthBar.height * 0.3f), healthBar);
                    
                    
                }
            }
        }
    }
    #endregion
    #region method DrawTargetLockonForTempEnemies

    /// <summary>
    /// Draws only the health bar, with the same visibility test and layout as DrawTargetLockon.
    /// </summary>
    void DrawTargetLockonForTempEnemies(Transform aimtarget, bool locked)
    {
        if (!CurrentCamera.enabled)
            return;


        Vector3 heading = (aimtarget.position - CurrentCamera.transform.position).normalized;
        float direction = Vector3.Dot(heading, CurrentCamera.transform.forward);

        if (direction > 0.5f)
        {
            Vector3 position = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);


            if (locked)
            {
                GUI.DrawTexture(new Rect(position.x - healthBar.width / 10f,
                    Screen.height - position.y - ((healthBar.height / 5f) * 7),
                    healthBar.width * (health / TotalHealth * 0.2f), healthBar.height * 0.3f), healthBar);
            }
        }
    }
    #endregion
}
