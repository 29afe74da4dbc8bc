using UnityEngine;

public class tempscript : MonoBehaviour {


    public GameObject cube;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {   
        print(Vector3.up);
        gameObject.transform.RotateAround(new Vector3 (cube.transform.position.x, cube.transform.position.y, cube.transform.position.z), Vector3.up, Time.deltaTime * 50f);
        gameObject.transform.LookAt( new Vector3(cube.transform.position.x, cube.transform.position.y + 2, cube.transform.position.z));

    }
}
