/*
 * Exit deactivates the GameObject this component sits on, hiding its children too.
 */
using UnityEngine;

public class PanelDeactive : MonoBehaviour
{
    public void Exit()
    {
        this.gameObject.SetActive(false);
    }
}
