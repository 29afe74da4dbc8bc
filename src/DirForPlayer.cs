/*
 * Points its first child toward the nearest child of ParentObj, measured from this object's
 * parent, and destroys any such child that comes within 2 units. Update keeps one target until it
 * is gone, then checkObject picks the new nearest one. FixedUpdate checks all children against the
 * same 2-unit rule. When ParentObj has no children left, this object deactivates itself.
 */
using UnityEngine;

public class DirForPlayer : MonoBehaviour {

    public GameObject ParentObj;

    GameObject Child;
    GameObject parent;

    GameObject targetObject;

  // Use this for initialization
  void Start () {

        Child = gameObject.transform.GetChild(0).transform.gameObject;
        parent = gameObject.transform.parent.transform.gameObject;
        if (ParentObj == null)
            gameObject.SetActive(false);
  }
	
	
	void Update () {

        if (ParentObj.transform.childCount > 0)
        {
            // Destroyed objects compare equal to null in Unity, so a target removed here or in
            // FixedUpdate leads to a new search on the next frame.
            if (targetObject != null)
            {
                Child.transform.LookAt(targetObject.transform);

                float distanceFromRing = Vector3.Distance(targetObject.transform.position, parent.transform.position);
                if(distanceFromRing<2f)
                Destroy(targetObject);
            }
            else
            {
                checkObject(ParentObj);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

	}

    private void FixedUpdate()
    {
        ObjectDistanceCheck(ParentObj);
    }

    void ObjectDistanceCheck(GameObject starParent)
    {
        for (int i = 0; i < starParent.transform.childCount; i++)
        {
            float distance = Vector3.Distance(starParent.transform.GetChild(i).position, parent.transform.position);

            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable during this loop.
            if (distance < 2f)
            {
                Destroy(starParent.transform.GetChild(i).transform.gameObject);
            }
        }
    }

    void checkObject(GameObject starParent)
    {
        float currentTargetDistance = Mathf.Infinity;

        for (int i = 0; i < starParent.transform.childCount; i++)
        {
            float distance = Vector3.Distance(starParent.transform.GetChild(i).position, parent.transform.position);

            if (distance < currentTargetDistance)
            {
                currentTargetDistance = distance;
                targetObject = starParent.transform.GetChild(i).transform.gameObject;

            }
        }
    }
}
