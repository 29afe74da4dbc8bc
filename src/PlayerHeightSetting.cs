/*
 * Adjusts the parent helicopter's height limit and shows a map-edge warning. Each frame in
 * GamePlay it casts three rays, up to 25 units, from this object toward its first three children.
 * A non-boundary hit within 12 units raises HeliController's height limits. A hit tagged "boundry"
 * within 9 units shows and places BoundryImage. When no ray hits within 25 units, HeliMaxHeight
 * eases back toward the configured maximum for the selected helicopter. The script needs a parent
 * with HeliController, at least three children, and a ValuesSettingScript on the same object as
 * the GameManager.
 */
using UnityEngine;

public class PlayerHeightSetting : MonoBehaviour {

    public GameObject BoundryImage;

    HeliController heliController;
    ValuesSettingScript valuesSettingScript;
    /// <summary>
    /// Configured ceiling for the currently selected helicopter. It is the value HeliMaxHeight
    /// eases back to once no obstacle is near.
    /// </summary>
    float TempHeliMaxHeight;

    /// <summary>
    /// True when the previous frame found no hit within 25 units. Only then is the height limit
    /// eased back toward TempHeliMaxHeight.
    /// </summary>
    bool IsExitCollider;

    bool IsBoundry1;
    bool IsBoundry2;
    bool IsBoundry3;

    Vector3 origin;
    Vector3 direction1;
    Vector3 direction2;
    Vector3 direction3;
    Transform Dir1;
    Transform Dir2;
    Transform Dir3;

    public RaycastHit hit1;
    public RaycastHit hit2;
    public RaycastHit hit3;

    public LayerMask layerMask;

    float distance1;
    float distance2;
    float distance3;

    GameManager gameManager;

    // Use this for initialization
    void Start () {

        IsExitCollider = true;

        heliController = transform.parent.transform.gameObject.GetComponent<HeliController>();
        valuesSettingScript = FindObjectOfType<ValuesSettingScript>();

        // The GameManager is read from the same GameObject that holds ValuesSettingScript.
        gameManager = valuesSettingScript.transform.gameObject.GetComponent<GameManager>();

        TempHeliMaxHeight = valuesSettingScript.HeliMinMaxHeight[MainMenuManagerNew.currentSelectedheli].maxHeliHeight;

        // The probe directions come from these children's positions, so moving or rotating the
        // children changes where the rays point.
        Dir1 = gameObject.transform.GetChild(0).transform;
        Dir2 = gameObject.transform.GetChild(1).transform;
        Dir3 = gameObject.transform.GetChild(2).transform;

        if (BoundryImage==null)
        {
            // With no image assigned, one is loaded from Resources now, before Update uses it.
            LoadBoundryImage();
        }
        else
        {
            BoundryImage.SetActive(false);
        }

        
    }

    void LoadBoundryImage()
    {
        GameObject g = Resources.Load("BoundaryImage") as GameObject;
        BoundryImage = Instantiate(g, gameObject.transform.position, Quaternion.identity);
        BoundryImage.SetActive(false);
    }

    // Update is called once per frame
    void Update () {

        if (gameManager.CurrentGameState != GameManager.GameState.GamePlay)
        {
            return;
        }

        origin = transform.position;
        // The direction is the offset to the child, not a unit vector. The debug ray is drawn at
        // 25 times that offset, while the raycast itself is limited to 25 units.
        direction1 = Dir1.position-origin;
        Debug.DrawRay(origin, direction1 * 25,Color.blue);
        if (Physics.Raycast(origin, direction1,out hit1,25f, layerMask))
        {
            if (hit1.collider.CompareTag("boundry"))
            {
                IsBoundry1 = true;
            }
            else
            {
                IsBoundry1 = false;
            }
        }
        else
        {
            IsBoundry1 = false;
        }

        direction2 = Dir2.position - origin;
        Debug.DrawRay(origin, direction2 * 25, Color.blue);
        if (Physics.Raycast(origin, direction2, out hit2, 25f, layerMask))
        {
            if (hit2.collider.CompareTag("boundry"))
            {
                IsBoundry2 = true;
            }
            else
            {
                IsBoundry2 = false;
            }
        }
        else
        {
            IsBoundry2 = false;
        }

        direction3 = Dir3.position - origin;
        Debug.DrawRay(origin, direction3 * 25, Color.blue);
        if (Physics.Raycast(origin, direction3, out hit3, 25f, layerMask))
        {
            if (hit3.collider.CompareTag("boundry"))
            {
                IsBoundry3 = true;
            }
            else
            {
                IsBoundry3 = false;
            }
        }
        else
        {
            IsBoundry3 = false;
        }


        if (IsExitCollider)
        {
            // SmoothStep with t equal to deltaTime moves only a tiny fraction per frame. At 60 fps
            // t is about 0.0167, which SmoothStep turns into about 0.0008, so the ceiling recovers
            // slowly.
            heliController.HeliMaxHeight = Mathf.SmoothStep(heliController.HeliMaxHeight,TempHeliMaxHeight , Time.deltaTime*1f);
        }

        // Distances are measured from each hit point to this object; a ray that hit nothing this
        // frame counts as infinitely far.
        distance1 = hit1.collider ? Vector3.Distance(hit1.point,transform.position) : Mathf.Infinity;
        distance2 = hit2.collider ? Vector3.Distance(hit2.point, transform.position) : Mathf.Infinity;
        distance3 = hit3.collider ? Vector3.Distance(hit3.point,transform.position) : Mathf.Infinity;

        if (distance1 < 25 || distance2 < 25 || distance3 < 25)
        {
            IsExitCollider = false;
            if (distance1 <= 12f || distance2 <= 12f || distance3 <= 12f)
            {
                // Height is raised only when none of the three rays sees a boundary, so map edges
                // never lift the helicopter.
                if (!IsBoundry1 && !IsBoundry2 && !IsBoundry3)
                {
                    heliController.IsChangingHeightDuringLowerCollider = true;
                    float valueHeight;

                    if (distance1 <= 12)
                    {
                        // The new ceiling is the parent's height plus 16 minus the distance. For
                        // example, parent y 30 and distance 10 give 36. When several rays qualify,
                        // the last one checked overwrites the earlier values.
                        valueHeight = transform.parent.transform.position.y + (16 - distance1);
                        heliController.HeliMaxHeight = valueHeight;
                        heliController.MaxHeight = valueHeight;
                    }
                    if (distance2 <= 12 )
                    {
                        valueHeight = transform.parent.transform.position.y + (16 - distance2);
                        heliController.HeliMaxHeight = valueHeight;
                        heliController.MaxHeight = valueHeight;
                    }
                    if (distance3 <= 12 )
                    {
                        valueHeight = transform.parent.transform.position.y + (16 - distance3);
                        heliController.HeliMaxHeight = valueHeight;
                        heliController.MaxHeight = valueHeight;
                    }
                }
                else
                {
                    heliController.IsChangingHeightDuringLowerCollider = false;
                }
            }
            
            else
            {
                heliController.IsChangingHeightDuringLowerCollider = false;
            }

            // The warning appears only below 9 units, and only if some ray hit a boundary. The ray
            // used to place the image is the first boundary ray, in order 1 to 3, under 10 units.
            if (distance1 < 9 || distance2 < 9 || distance3 < 9)
            {
                if (IsBoundry1 || IsBoundry2 || IsBoundry3)
                {
                    BoundryImage.SetActive(true);

                    if (IsBoundry1 && distance1 < 10)
                    {
                        // The image keeps the helicopter's x and y and takes the z of the hit
                        // point. It copies the rotation of the struck collider's transform.
                        BoundryImage.transform.position = new Vector3(heliController.transform.position.x, heliController.transform.position.y, hit1.point.z);
                        if (hit1.collider)
                        {
                            BoundryImage.transform.rotation = hit1.collider.transform.rotation;
                        }
                    }
                    else if (IsBoundry2 && distance2 < 10)
                    {
                        BoundryImage.transform.position = new Vector3(heliController.transform.position.x, heliController.transform.position.y, hit2.point.z);
                        if (hit2.collider)
                        {
                            BoundryImage.transform.rotation = hit2.collider.transform.rotation;
                        }
                    }
                    else if (IsBoundry3 && distance3 < 10)
                    {
                        BoundryImage.transform.position = new Vector3(heliController.transform.position.x, heliController.transform.position.y, hit3.point.z);
                        if (hit3.collider)
                        {
                            BoundryImage.transform.rotation = hit3.collider.transform.rotation;
                        }
                    }
                }
                else
                {
                    BoundryImage.SetActive(false);
                }
            }
            else
            {
                BoundryImage.SetActive(false);
            }
        }

        else
        {
            // Nothing was within 25 units, so easing resumes next frame and the warning is hidden.
            IsExitCollider = true;
            BoundryImage.SetActive(false);
            return;
        }



    }
}
