/*
 * Destroys its GameObject timeDelay seconds after Start, using 3 seconds when timeDelay is left at
 * zero.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float timeDelay;
	// Use this for initialization
	void Start ()
	{
	    if (timeDelay == 0)
	    {
	        timeDelay = 3;
	    }
		Destroy(this.gameObject,timeDelay);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
