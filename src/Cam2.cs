/*
 * Follows the Player-tagged object from behind and above, and lets vertical mouse drags inside a
 * central screen region raise or lower the follow height. Update turns mouse movement into drag
 * values h and v, clamps height, and derives a roll tilt and a speed-based field of view from the
 * player's Rigidbody. LateUpdate then uses height and tiltAngle to place the camera after the
 * player has moved for the frame.
 */
using UnityEngine;

public class Cam2 : MonoBehaviour
{
    public Transform playerCar;

    public float distance = 1.3f;

    public float height = 9.46f;

    public float heightOffset = 0.01f;

    public float heightDamping = 2.0f;

    public float rotationDamping = 3.0f;

    public bool useSmoothRotation = true;

    public float minimumFOV = 50f;

    public float maximumFOV = 70f;

    public float maximumTilt = 15f;

    private Rigidbody playerRigid;

    private Camera cam;

    private float rotSpeed = 0.2f;

    private float tiltAngle;

    private Vector2 initialPos;

    private bool bothDir;

    private bool OneDir;

    private bool oneTime;

    private float MouseDistance;

    public Texture bg;

    private bool isRotateLeftOrRight;

    private float h;

    private float v;

    private float HorizontalSpeed;

    private float tempH;

    private float tempV;

  


    void Start()
    {
        playerCar = GameObject.FindGameObjectWithTag("Player").transform;
        if (!playerCar)
            return;
        HorizontalSpeed = 0.5f;
        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GetComponent<Camera>();
        bothDir = true;
        OneDir = false;
        oneTime = true;
    }

    void OnGUI() {
    }


    void Update()
    {
        // Mouse coordinates start at the bottom left, so drags count only between 25% and 75% of
        // the width and between 25% and 85% of the height from the bottom.
        Rect block = new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.6f);

        if (Input.GetMouseButtonDown(0) && block.Contains(Input.mousePosition))
        {
            tempH = HorizontalSpeed * Input.mousePosition.x;
            tempV = HorizontalSpeed * Input.mousePosition.y;
            initialPos = Input.mousePosition;
        }

        // On release, a drag classed as mostly horizontal drops v at once and any other drops h;
        // the flags are reset so the next press is classed afresh.
        if (Input.GetMouseButtonUp(0))
        {
            isRotateLeftOrRight = true;
            if (OneDir)
                v = 0.0f;
            else
                h = 0.0f;
            bothDir = true;
            OneDir = false;
            oneTime = true;
        }

        if (Input.GetMouseButton(0) && block.Contains(Input.mousePosition))
        {
            // tempH and tempV are refreshed at the end of every held frame, so these values are
            // per-frame movements times 0.5: a 20-pixel upward move in one frame gives v = 10.
            h = HorizontalSpeed * Input.mousePosition.x - tempH;
            v = HorizontalSpeed * Input.mousePosition.y - tempV;
            if (v > 30f)
                v = 30f;
            else if (v < -30f)
                v = -30f;
            h = h * 0.15f;
            MouseDistance = Vector2.Distance(initialPos, Input.mousePosition);
            bothDir = true;
            // Classifies the drag once per press, after it has moved at least 5 pixels from its
            // start.
            if (MouseDistance >= 5f && oneTime)
            {
                oneTime = false;
                float horizontalDrag = Mathf.Abs(initialPos.x - Input.mousePosition.x);
                float verticalDrag = Mathf.Abs(initialPos.y - Input.mousePosition.y);
                if (horizontalDrag > verticalDrag)
                {
                    bothDir = true;
                    OneDir = true;
                }
                else
                {
                    bothDir = true;
                    OneDir = false;
                }
            }
        }
        else
        {
            // After release, v eases toward zero, so height keeps drifting for a short time.
            v = Mathf.Lerp(v, 0.0f, Time.deltaTime * 0.5f);
            if (isRotateLeftOrRight)
            {
                isRotateLeftOrRight = false;
                if (h < 0.0)
                    rotSpeed = -0f;
                else if (h > 0.0)
                    rotSpeed = 0f;
            }
            h = Mathf.Lerp(h, rotSpeed, Time.deltaTime*1f );
        }

        // With bothDir set, v = 10 lowers height by 1. The clamp keeps height between 2 and 4, so
        // the serialized 9.46 becomes 4 on the first Update.
        if (bothDir)
            height -= v * 0.1f;
        else
            height -= v * 0.06f;
        if (height < 2f)
            height = 2f;
        else if (height > 4f)
            height = 4f;
        if (!playerCar)
            return;
        if (playerRigid != playerCar.GetComponent<Rigidbody>())
            playerRigid = playerCar.GetComponent<Rigidbody>();
        // The roll target is the player's sideways velocity in its own space, negated and capped
        // at ±35; LateUpdate limits the applied roll further to ±10 degrees.
        tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(-playerCar.InverseTransformDirection(playerRigid.velocity).x, -35f, 35f), Time.deltaTime * 2f);
        if (!cam)
            cam = GetComponent<Camera>();
        // Mathf.Lerp clamps its factor to 0..1, so FOV runs from minimumFOV at rest to maximumFOV
        // at speed 50 and above; speed 25 gives 60 with the defaults.
        cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, playerRigid.velocity.magnitude * 3f / 150f);
        if (Input.GetMouseButton(0))
        {
            this.tempH = this.HorizontalSpeed * Input.mousePosition.x;
            this.tempV = this.HorizontalSpeed * Input.mousePosition.y;
        }
    }

    void LateUpdate()
    {
        if (!playerCar || !playerRigid)
            return;
        float wantedHeight = playerCar.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        if (useSmoothRotation)
            rotationDamping = Mathf.Lerp(0f, 5f, playerRigid.velocity.magnitude * 3f / 40f);
        // The height offset eases from -1 at rest to 0 at speeds of 20/3 and above, and the camera
        // closes on the target height at heightDamping × deltaTime per frame.
        float newHeight = Mathf.Lerp(currentHeight, wantedHeight + Mathf.Lerp(-1f, 0.0f, playerRigid.velocity.magnitude * 3f / 20f), heightDamping * Time.deltaTime);
        // Yaw comes from the camera's own rotation, so it stays distance units behind along the
        // direction it already faces, and LookAt then turns it toward the player.
        var rotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = playerCar.position;
        transform.position -= rotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
        transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10f, 10f)); 
    }






}
