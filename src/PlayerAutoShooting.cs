/*
 * Each frame while shouldAutoFire is set, it sweeps a sphere forward from RayOriginobj against
 * layerMask. When the sweep hits something, it turns the gun mesh toward the hit object and spawns
 * a modified bullet each time the fire countdown runs out. The sweep radius is recomputed from the
 * last hit distance, so the next frame's sweep narrows for near targets and widens back to
 * maxDistance after a miss.
 */
using UnityEngine;

public class PlayerAutoShooting : MonoBehaviour {


    public GameObject RayOriginobj;
    public GameObject GunMeshParentObj;
    public GameObject FirePointPiviotObj;
    public GameObject BulletPrefab;

    Vector3 origin;
    Vector3 direction;
    Vector3 directionForFire;

    float currentHitDistacne;
    float firedaltaTime;

    GameObject currentHitObject;

    public bool shouldAutoFire = true;

    public LayerMask layerMask;
    public float SetSphereRadius = 20f;
    public float maxDistance = 30f;
    public float FireDelay = 0.25f;
    float sphereRadius = 20;
    bool isStartFire;

    // Use this for initialization
    void Start () {

        // Start always replaces the inspector value, giving a shot every 0.125 seconds.
        FireDelay = 0.125f;

        isStartFire = false;

        firedaltaTime = FireDelay;

        if (BulletPrefab==null)
        {
            // When no prefab is assigned, it borrows the bullet prefab from a HeliWeapons instance
            // in the scene.
            BulletPrefab = FindObjectOfType<HeliWeapons>().bulletPrefab;
        }

    }

    private void Update()
    {

        if (shouldAutoFire)
        {

            origin = RayOriginobj.transform.position;
            direction = new Vector3(RayOriginobj.transform.forward.x,
                                    RayOriginobj.transform.forward.y,
                                    RayOriginobj.transform.forward.z) ;

            RaycastHit hit;
            if (Physics.SphereCast(RayOriginobj.transform.position, sphereRadius, direction, out hit, maxDistance, layerMask))
            {
                currentHitObject = hit.transform.gameObject;
                currentHitDistacne = hit.distance;
                // Radius is distance / SetSphereRadius * 20. With the default SetSphereRadius of
                // 20 the radius equals the hit distance, so a hit at 12 units gives a 12-unit
                // radius on the next sweep.
                sphereRadius = currentHitDistacne / SetSphereRadius * 20f;
                GunMeshParentObj.transform.LookAt(currentHitObject.transform);
                // The countdown only runs while a target is detected. It is not reset on a miss,
                // so a partly elapsed delay carries over to the next target.
                firedaltaTime -= Time.deltaTime;
                if (firedaltaTime <= 0f)
                {
                    StartFire();

                }
            }
            else
            {

                currentHitDistacne = maxDistance;
                currentHitObject = null;
                // After a miss the radius returns to 30 with the defaults, the widest sweep.
                sphereRadius = maxDistance / SetSphereRadius * 20f;
                //Set to initial Default maximumdistance
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Debug.DrawLine(origin, origin + direction * currentHitDistacne, Color.blue);
        Gizmos.DrawWireSphere(origin + direction * currentHitDistacne, sphereRadius);
    }

    void StartFire()
    {
        // The bullet takes the gun mesh's rotation, which LookAt has just aimed at the hit object.
        GameObject bulletObj=Instantiate(BulletPrefab, FirePointPiviotObj.transform.position, GunMeshParentObj.transform.rotation);
        // Width and height are halved and length is quartered relative to the prefab.
        bulletObj.transform.localScale = new Vector3(bulletObj.transform.localScale.x * 0.5f, bulletObj.transform.localScale.y * 0.5f, bulletObj.transform.localScale.z * 0.25f);
        bulletObj.transform.GetComponent<BulletScript>().BulletOrBombSpeed = 70f;
        // Moves the bullet's first child to a local z of 4, keeping its x and y.
        bulletObj.transform.GetChild(0).transform.localPosition = new Vector3(bulletObj.transform.GetChild(0).transform.localPosition.x, bulletObj.transform.GetChild(0).transform.localPosition.y, 4f);
        firedaltaTime = FireDelay;
    }


}
