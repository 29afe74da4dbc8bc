/*
 * Flies the player aircraft through its Rigidbody. Update turns the forward and back button flags
 * into a smoothed throttle value ud, copies it into the _input slots, switches the boost effects
 * and sets the chase camera's height and distance from the device tilt that LateUpdate reads.
 * FixedUpdate then moves CurEngineForce toward hover or climb. It applies lift, movement and
 * turning only once that force passes 30% of MaxEngineForce, and it caps the body's speed.
 * MaxHeight is a ceiling that all three share: Start seeds it, Update drifts and clamps it, and
 * FixedUpdate climbs toward it or pulls the body down when above it. Hits and pickups are passed
 * on to the level's manager objects.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeliController : MonoBehaviour
{
    private GameObject _heliPivot;
    public GameObject Explosion1;
    public GameObject NitroAfterBurner;
    public bool EnableControls;
    public int bulletShootSoundIndex = 0;
    public bool MouseControl = false;
    public bool HaveNitroBtn = true;
    public bool IsHaveAfterBurner = true;

    public float MaxHeight;
    public float MaxSpeed;
    public float MaxAngle;
    private float _minAngle;
    public float MaxEngineForce;

    [NonSerialized]
    public float CurEngineForce;

    public float Acceleration;
    private float _curAcceleration;
    public float RotationSpeed;
    public float HeliRotSpeed;
    public float TiltSpeed;
    public float StabilizationForce;
    /// <summary>
    /// Move amounts read by FixedUpdate, each 0 or positive: index 0 is right, 1 is left, 2 is
    /// forward and 3 is backward.
    /// </summary>
    private float[] _input = new float[4];

    private float[] CameraDiatance;

    [HideInInspector]
    public float upDownSens = 10;
    [HideInInspector]
    public float LeftRightSens = 2;

    private bool _anyInput;

    /// <summary>
    /// Tilt baseline: the accelerometer y reading captured in Awake or by calibration. LateUpdate
    /// subtracts it from the live reading.
    /// </summary>
    [HideInInspector]
    public float UpDown;

    [HideInInspector]
    public float LeftRight;

    [NonSerialized]
    public bool HeliBladesHitting;

    private Vector3 _lastPos;

    private Rigidbody _rigidbody;

    [HideInInspector]
    public float CameraUD;

    [HideInInspector]
    public float MinCamHeight, MaxCamHeight;

    public Text Valuess;

    [HideInInspector]
    public bool IsForward;

    [HideInInspector]
    public bool isBackword;

    [HideInInspector]
    public bool isLeft;

    [HideInInspector]
    public bool isRight;

    [HideInInspector]
    public bool ChangeHeight;

    [HideInInspector]
    public bool IsNitro;

    [HideInInspector]
    public bool IsChangingHeightDuringLowerCollider;

    /// <summary>
    /// Smoothed throttle from -1 (full back) to 1 (full forward), eased in Update from the button
    /// flags.
    /// </summary>
    [HideInInspector]
    public float ud;

    [HideInInspector]
    public float lr;

    [HideInInspector]
    public float xAxis;

    [HideInInspector]
    public float zAxis;

    [HideInInspector]
    public float tempHeight;

    [HideInInspector]
    public float accelerationSpeed;

    /// <summary>
    /// Live tilt relative to the baseline. It is refreshed each LateUpdate and copied to CameraUD
    /// in the next Update.
    /// </summary>
    [HideInInspector]
    public float FinalCamVal;

    private Vector3 lastPosition;

    [HideInInspector]
    public float SpeedMultiplier;
    [HideInInspector]
    public float TempDistanceCamera;

    /// <summary>
    /// Camera height from the previous frame. It is the start point of the Lerp, so the height
    /// eases in over several frames.
    /// </summary>
    [HideInInspector]
    public float AfterLerpHeight;

    private CameraSmoothFollow MyCamera;

    private Camera MyCameraMain;

    private ValuesSettingScript valuesSettingScript;

    private SoundManager soundManager;

    private GameManager gameManager;

    [HideInInspector]
    public float heliMinHeight;
    [HideInInspector]
    public float HeliMaxHeight;
    public float NitroBoostTime = 5;
    public float NitroRefillTime = 6;
    public float BoostSpeedMultiplyr = 2;
    public float MainCameraDistance = 10f;

    private float _angVelocityBoost;
    /// <summary>
    /// Equal to 30% of MaxEngineForce; lift, movement and turning apply only while CurEngineForce
    /// is above it.
    /// </summary>
    private float _forceToTakeOff;
    private bool _takeOff;
    public Slider HeightChangeSlider;

    private GameObject ShakeObject;

    private GameObject SpeedParticles;

    private void Awake()
    {
        upDownSens = PlayerPrefs.GetFloat("udsens", 5);
        upDownSens = 4;
        // Reads the saved turn sensitivity, or 1.15 when no value is stored.
        LeftRightSens = PlayerPrefs.GetFloat("lrsens", 1.15f);
        // Needs a camera tagged MainCamera that carries CameraSmoothFollow; otherwise the lookups
        // here throw.
        MyCameraMain = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        _heliPivot = transform.GetChild(0).transform.Find("HeliPivot").gameObject;
        _curAcceleration = Acceleration;
        _minAngle = 360f - MaxAngle;
        _rigidbody = GetComponent<Rigidbody>();
        // The current tilt becomes the starting baseline, so FinalCamVal begins near 0.
        LeftRight = Input.acceleration.x;
        UpDown = Input.acceleration.y;
        MyCamera = MyCameraMain.transform.gameObject.GetComponent<CameraSmoothFollow>();
        MinCamHeight = 13f;
        MaxCamHeight = 25f;

        valuesSettingScript = UnityEngine.Object.FindObjectOfType<ValuesSettingScript>();
        soundManager = UnityEngine.Object.FindObjectOfType<SoundManager>();
        // GameManager is expected on the same object as ValuesSettingScript.
        gameManager = valuesSettingScript.gameObject.GetComponent<GameManager>();

        tempHeight = MaxHeight;

        ShakeObject = GameObject.Find("CameraShake");
        // The shake object starts inactive; a missile hit in OnTriggerEnter turns it on.
        ShakeObject.SetActive(false);

        SpeedMultiplier = 0.4f;
        SpeedParticles = transform.Find("Particles").gameObject;
        SpeedParticles.SetActive(false);
    }

    public void calibration()
    {
        // Re-zeroes the tilt: the current y reading becomes the baseline, so FinalCamVal reads 0
        // until the device moves.
        UpDown = Input.acceleration.y;
    }

    private void Start()
    {
        // SelectedLevel counts from 1, so level 1 reads index 0. The ceiling starts at the height
        // of that level's spawn point.
        MaxHeight = gameManager.PlayerPosition[MainMenuManagerNew.SelectedLevel - 1].transform.position.y;

        heliMinHeight = valuesSettingScript.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1].MinHeliHeight;
        HeliMaxHeight = valuesSettingScript.HeliMinMaxHeight[MainMenuManagerNew.SelectedLevel - 1].maxHeliHeight;
        TempDistanceCamera = MainCameraDistance;

        // If the boost flag is set but no effect object is assigned, the flag is cleared so Update
        // never touches a null NitroAfterBurner.
        if (IsHaveAfterBurner)
        {
            if (this.NitroAfterBurner != null)
            {
                this.NitroAfterBurner.SetActive(false);
            }
            else
            {
                IsHaveAfterBurner = false;
            }
        }

        AfterLerpHeight = MyCamera.height;
    }

    private void Update()
    {
        if (EnableControls)
        {
            // Throttle and camera distance change only during gameplay, while the rest of this
            // block runs in any state as long as controls are on.
            if (gameManager.CurrentGameState == GameManager.GameState.GamePlay)
            {
                if (IsForward)
                {
                    // SmoothStep reshapes its clamped fraction: at 60 fps, deltaTime*15 is 0.25,
                    // which becomes 0.156, so ud goes from 0 to about 0.16 in the first frame.
                    // Forward eases faster than back (11) or release (2.5).
                    ud = Mathf.SmoothStep(ud, 1f, Time.deltaTime * 15f);
                    if (IsNitro)
                    {
                        // Boost pulls the camera 2 units behind its rest distance; plain forward
                        // pulls it 1 unit.
                        MyCamera.distance = Mathf.SmoothStep(MyCamera.distance, TempDistanceCamera + 2f, Time.deltaTime * 5f);
                    }
                    else
                    {
                        MyCamera.distance = Mathf.SmoothStep(MyCamera.distance, TempDistanceCamera + 1f, Time.deltaTime * 5f);
                    }
                }
                else if (isBackword)
                {
                    ud = Mathf.SmoothStep(ud, -1f, Time.deltaTime * 11f);
                    MyCamera.distance = Mathf.SmoothStep(MyCamera.distance, TempDistanceCamera - 0.5f, Time.deltaTime * 5f);
                }
                else
                {
                    ud = Mathf.SmoothStep(ud, 0f, Time.deltaTime * 2.5f);
                    MyCamera.distance = Mathf.SmoothStep(MyCamera.distance, TempDistanceCamera, Time.deltaTime * 3f);
                }
            }
            CameraUD = FinalCamVal;
            lr = LeftRightSens;

            // Boost turns on the effects and the boost multiplier. Forward throttle without boost
            // sets the multiplier to 1. With no forward throttle the effects go off and the
            // multiplier keeps its last value.
            if (IsNitro)
            {
                _input[2] = 1;
                SpeedMultiplier = BoostSpeedMultiplyr;

                if (IsHaveAfterBurner && !NitroAfterBurner.activeSelf)
                {
                    NitroAfterBurner.SetActive(true);
                }
                if (SpeedParticles != null && !SpeedParticles.activeInHierarchy)
                {
                    SpeedParticles.SetActive(true);
                }
            }
            else if (ud > 0f)
            {
                _input[2] = ud;
                SpeedMultiplier = 1f;
                if (SpeedParticles != null && SpeedParticles.activeInHierarchy)
                {
                    SpeedParticles.SetActive(false);
                }
                if (IsHaveAfterBurner && NitroAfterBurner.activeSelf)
                {
                    NitroAfterBurner.SetActive(false);
                }
            }
            else
            {
                _input[2] = 0;
                if (SpeedParticles != null && SpeedParticles.activeInHierarchy)
                {
                    SpeedParticles.SetActive(false);
                }
                if (IsHaveAfterBurner && NitroAfterBurner.activeSelf)
                {
                    NitroAfterBurner.SetActive(false);
                }
            }

            // The forward and back slots are then set from ud alone: ud 0.6 gives 0.6 and 0, and
            // ud -0.4 gives 0 and 0.4.
            if (ud > 0f)
            {
                _input[2] = ud;
            }
            else
            {
                _input[2] = 0;
            }

            if (ud < 0f)
            {
                _input[3] = -ud;
            }
            else
            {
                _input[3] = 0;
            }

            if (_input[0] > 0f || _input[1] > 0f || _input[2] > 0f || _input[3] > 0f)
            {
                _anyInput = true;
            }
            else
            {
                _anyInput = false;
            }

            // The camera height follows the tilt only while it lies between -4 and 20. The target
            // is CameraUD*12+4, so a tilt of 0.5 aims at 10 and no tilt aims at 4.
            if (MyCamera.height >= -4 && MyCamera.height <= 20)
            {
                tempHeight = (CameraUD * 1.2f) * 10 + 4;

                // Holds the ceiling inside the level's allowed range.
                if (MaxHeight > HeliMaxHeight)
                {
                    MaxHeight = HeliMaxHeight;
                }
                else if (MaxHeight < heliMinHeight)
                {
                    MaxHeight = heliMinHeight;
                }
                MyCamera.height = Mathf.Lerp(AfterLerpHeight, tempHeight, Time.deltaTime * upDownSens);
                AfterLerpHeight = MyCamera.height;
            }

            // The ceiling drifts by ud*CameraUD each frame, with the sign flipped: full forward
            // with a tilt of 0.2 lowers it by 0.2 per frame. This runs after the clamp, so it can
            // leave the range until the next clamp.
            MaxHeight = MaxHeight + (ud * CameraUD * -1f);

            if (MyCamera.height < -4f)
            {
                MyCamera.height = -4f;
            }
            else if (MyCamera.height > 15f)
            {
                MyCamera.height = 15f;
            }

        }

        // Runs even with controls off: the body turns toward the camera's rotation at up to 50
        // degrees per second.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, MyCameraMain.transform.rotation, Time.deltaTime * 50);
    }

    public void ExplodeTheHeli()
    {
        // Plays only once; while the explosion is active, further calls do nothing.
        if (!Explosion1.activeInHierarchy)
        {
            soundManager.PlayBlastSound(transform.gameObject.transform);
            Explosion1.SetActive(true);
        }
    }

    float CameraValues(float cameraVal)
    {
        // Example: 0.5 gives about 0.177. A negative input gives NaN.
        return Mathf.Pow(cameraVal,2.5f);
    }

    private void LateUpdate()
    {
        // Flattens the body after each frame so that only yaw remains. A nonzero quaternion x or z
        // means there is pitch or roll.
        if (transform.rotation.x != 0 || transform.rotation.z != 0)
        {
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        }

        FinalCamVal = Input.acceleration.y - UpDown;
    }

    private void FixedUpdate()
    {
        // The take-off test uses the force from before this step's changes, and the force decays
        // by 0.6 per second on every step.
        _forceToTakeOff = MaxEngineForce * 0.3f;
        _takeOff = CurEngineForce > _forceToTakeOff;
        CurEngineForce -= Time.deltaTime * 0.6f;

        if (EnableControls)
        {
            // When airborne with neither button held, the force moves toward 90% of max. With
            // MaxEngineForce 100 it moves toward 90 at 90 per second.
            if (!IsForward && !isBackword && _takeOff)
            {
                if (CurEngineForce <= MaxEngineForce * 0.9f)
                {
                    CurEngineForce += Time.deltaTime * (MaxEngineForce * 0.9f);
                }
                else
                {
                    CurEngineForce -= Time.deltaTime * (MaxEngineForce * 0.9f);
                }
            }

            if (transform.position.y < MaxHeight)
            {
                // Below the ceiling the force grows by 80% of max per second. Lift adds 5000 per
                // unit dropped since the last step, so a drop of 0.01 adds 50.
                CurEngineForce += Time.deltaTime * (MaxEngineForce * 0.8f);
                if (_takeOff)
                {
                    float heightDif = 0;
                    if (transform.position.y < _lastPos.y)
                    {
                        heightDif = (_lastPos.y - transform.position.y) * 5000;
                    }
                    else
                    {
                        heightDif = 0;
                    }
                    _rigidbody.AddForce(Vector3.up * (CurEngineForce * 0.8f + heightDif));

                }
            }
            else if (this.isBackword)
            {
                // Above the ceiling, holding back cuts the force and pushes the body down.
                CurEngineForce -= Time.deltaTime * (MaxEngineForce * 0.15f);
                if (_takeOff)
                {
                    _rigidbody.AddForce(Vector3.down * CurEngineForce * 0.2f);
                }

            }
            else if (_takeOff)
            {
                // Otherwise the body hovers with a force equal to mass*9.75, which roughly cancels
                // default gravity.
                _rigidbody.AddForce(Vector3.up * (_rigidbody.mass * 9.75f));

            }


        }
        else
        {
            // With controls off, the force falls by 30% of max per second on top of the base
            // decay.
            CurEngineForce -= Time.deltaTime * (_forceToTakeOff);
        }

        if (CurEngineForce <= 0f)
        {
            CurEngineForce = 0f;
        }

        if (CurEngineForce >= MaxEngineForce)
        {
            CurEngineForce = MaxEngineForce;
        }

        // The pivot follows the body's position and heading every physics step.
        _heliPivot.transform.position = transform.position;
        _heliPivot.transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);

        if (_takeOff)
        {

            if (EnableControls)
            {
                if (isRight)
                {
                    // The yaw rate eases toward RotationSpeed*|lr*2|: an lr of 0.5 targets exactly
                    // RotationSpeed.
                    _rigidbody.angularVelocity = Vector3.Lerp(_rigidbody.angularVelocity, new Vector3(_rigidbody.angularVelocity.x, RotationSpeed * Mathf.Abs(lr * 2), _rigidbody.angularVelocity.z), Time.deltaTime * 6);
                }

                if (isLeft)
                {
                    _rigidbody.angularVelocity = Vector3.Lerp(_rigidbody.angularVelocity, new Vector3(_rigidbody.angularVelocity.x, -RotationSpeed * Mathf.Abs(lr * 2), _rigidbody.angularVelocity.z), Time.deltaTime * 6);
                }

                if (!isRight && !isLeft)
                {
                    // Releasing both turn buttons eases the yaw to zero, faster when
                    // StabilizationForce is larger.
                    _rigidbody.angularVelocity = Vector3.Lerp(_rigidbody.angularVelocity, new Vector3(_rigidbody.angularVelocity.x, 0, _rigidbody.angularVelocity.z), Time.deltaTime * StabilizationForce * 6);
                }
            }

            transform.Translate(Vector3.right * TiltSpeed * _input[0] * Time.deltaTime * 0.2f);
            transform.Translate(Vector3.left * TiltSpeed * _input[1] * Time.deltaTime * 0.2f);
            if (IsChangingHeightDuringLowerCollider)
            {
                transform.Translate(Vector3.forward * TiltSpeed * _input[2] * Time.deltaTime * 0.5f);
            }
            else
            {
                // Forward speed scales with MaxSpeed*SpeedMultiplier/12.5. With TiltSpeed 10,
                // MaxSpeed 25 and multiplier 1, full throttle moves 20 units per second.
                transform.Translate(Vector3.forward * TiltSpeed * _input[2] * Time.deltaTime * MaxSpeed * SpeedMultiplier / 12.5f);
            }
            transform.Translate(Vector3.back * TiltSpeed * _input[3] * Time.deltaTime * .3f);
            // Only the Rigidbody velocity is capped; the Translate moves above are not part of it.
            if (_rigidbody.velocity.magnitude > MaxSpeed)
            {
                _rigidbody.velocity = _rigidbody.velocity.normalized * MaxSpeed;
            }
        }

        if (transform.position.y > MaxHeight)
        {
            // Above the ceiling, the velocity eases toward a downward speed equal to the excess
            // height: 3 units too high aims at 3 per second down.
            _rigidbody.velocity = Vector3.Lerp(_rigidbody.velocity, Vector3.down * (transform.position.y - MaxHeight), Time.deltaTime * 1f);
        }

        // Kept for the next step's fall check.
        _lastPos = transform.position;
    }

    public void RotateAround(float force)
    {
        if (CurEngineForce > 0f)
        {
            // The target yaw is -force scaled by the engine level: force 2 at half power aims at
            // -1.
            _rigidbody.angularVelocity = Vector3.Lerp(_rigidbody.angularVelocity, new Vector3(_rigidbody.angularVelocity.x, -force * (CurEngineForce / MaxEngineForce), _rigidbody.angularVelocity.z), Time.deltaTime);
        }
    }

    public void EngineSlowDown(float value)
    {
        // Cuts the force only while it is above 75% of max; value is the fraction of max removed
        // per second.
        if (CurEngineForce > MaxEngineForce * .75f)
            CurEngineForce -= Time.deltaTime * (MaxEngineForce * value);
    }

    public float GetEngineForceValue()
    {
        return CurEngineForce / MaxEngineForce;
    }

    private void OnParticleCollision()
    {
        soundManager.PlayBulletHitSound(transform.gameObject.transform);
        // Each particle hit applies the standard enemy bullet damage.
        valuesSettingScript.SetPlayerDamage(valuesSettingScript.EnemyBulletPower);
    }


    public void EnemyBulletHitToPlayer(float BulletPower)
    {
        soundManager.PlayBulletHitSound(transform.gameObject.transform);
        valuesSettingScript.SetPlayerDamage(BulletPower);
    }

    private void OnTriggerEnter(Collider other)
    {
        // A missile deals missile damage, starts the shake and vibrates the device; the missile
        // object is not destroyed here.
        if (other.gameObject.CompareTag("enemymissile"))
        {
            valuesSettingScript.SetPlayerDamage(valuesSettingScript.EnemyMissilePower);
            ShakeObject.SetActive(true);
            Handheld.Vibrate();
        }
        else if (other.gameObject.CompareTag("supplies"))
        {
            Destroy(other.gameObject);
            soundManager.PlaySupplyReceiveSound(transform.gameObject.transform);
            // A supply pickup destroys the crate, and the required count never goes below 0.
            if(gameManager.RequiredSupples > 0)
            {
                gameManager.RequiredSupples -= 1;
            }
        }
        else if (other.gameObject.name == "ring")
        {
            gameManager.ChangeActiveRing();
        }
    }

}
