/*
 * Each frame, moves this object according to currentObj. Depending on the choice, it orbits Obj,
 * spins about a fixed local axis at a set rate, or follows Obj's horizontal position.
 */
using UnityEngine;

public class rotateAround : MonoBehaviour {
    public GameObject Obj;

    public enum Objct
    {
        Cameraa,HeliRoter,HeliTailRotor,missile,RadarNeedle,radarRoter,carGoShipFollow
    }

    public Objct currentObj;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        switch (currentObj)
        {
            case Objct.Cameraa:
                // Orbits Obj's position at 20 degrees per second around this object's own up axis.
                transform.RotateAround(Obj.transform.position, transform.up, Time.deltaTime * 20);
                break;
            case Objct.missile:
                // Spins at 1000 degrees per second around the negative forward axis.
                transform.Rotate(-Vector3.forward * Time.deltaTime * 500 *2);
                break;
            case Objct.RadarNeedle:
                transform.Rotate(-Vector3.forward * Time.deltaTime * 100);
                break;
            case Objct.HeliRoter:
                transform.Rotate(Vector3.up * Time.deltaTime * 1000);
                break;
            case Objct.radarRoter:
                transform.Rotate(Vector3.forward * Time.deltaTime * 500);
                break;
            case Objct.carGoShipFollow:
                // Copies Obj's x and z and keeps its own height.
                transform.position = new Vector3(Obj.transform.position.x, transform.position.y, Obj.transform.position.z);
                break;
            case Objct.HeliTailRotor:
                // Turns 300 degrees per second, 10 a frame at 30 frames per second.
                transform.Rotate(Vector3.forward * Time.deltaTime * 300);
                break;
            default:
                break;
        }
		
	}

    
}
