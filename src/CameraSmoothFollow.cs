/*
 * The chase camera of the gameplay scene, built on SmoothFollow (whose LateUpdate moves it). With
 * no target set it follows the object tagged "Player". While ShouldCalculateAngle is set (a fire
 * button is held) IsFireAngleOk tells whether the camera looks within FireAngle degrees of the
 * helicopter's heading; the weapons fire only then. calibration() puts the height and distance
 * back to their starting values.
 */
using UnityEngine;

public class CameraSmoothFollow : SmoothFollow {

	[HideInInspector]
	public bool ShouldCalculateAngle;
	[HideInInspector]
	public bool IsFireAngleOk = true;
	public float FireAngle = 45f;

	float startHeight;
	float startDistance;

	void Awake () {
		startHeight = height;
		startDistance = distance;
	}

	void FindTarget () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null) {
			target = player.transform;
		}
	}

	// Looked up from Update, once GameManager.Awake has left only the selected helicopter active.
	void Update () {
		if (!target) {
			FindTarget ();
		}
		if (!ShouldCalculateAngle || !target) {
			IsFireAngleOk = true;
			return;
		}
		Vector3 cameraHeading = new Vector3 (transform.forward.x, 0f, transform.forward.z);
		Vector3 heliHeading = new Vector3 (target.forward.x, 0f, target.forward.z);
		IsFireAngleOk = Vector3.Angle (cameraHeading, heliHeading) <= FireAngle;
	}

	public void calibration () {
		height = startHeight;
		distance = startDistance;
	}
}
