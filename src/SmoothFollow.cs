/*
 * Moves this object each frame to trail a target at a fixed distance behind the target's yaw. It
 * eases toward the target's heading and a raised height, then aims at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour 
{
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate () 
	{
		if(!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currenttHeight = transform.position.y;
		
		// Damping times deltaTime is the fraction of the gap closed per frame: 3 × 0.02 s closes
		// 6% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		currenttHeight = Mathf.Lerp (currenttHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x , currenttHeight , transform.position.z);

		transform.LookAt(target);

	}

}
