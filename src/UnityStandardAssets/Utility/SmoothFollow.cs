/*
 * Moves a camera behind its target after the target has moved for the frame. The camera's yaw and
 * height are damped separately toward the target's yaw and its height plus an offset. The
 * horizontal position is then placed distance units behind along the damped yaw, and the camera
 * looks at the target.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {

        // The target we are following
        [SerializeField] private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField] private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField] private float height = 5.0f;
        /// <summary>
        /// Used as the LerpAngle factor per second. At zero the camera's yaw never changes. At 2
        /// and 60 fps each frame closes about 3% of the gap, taking the shorter way round 360
        /// degrees.
        /// </summary>
        [SerializeField] private float rotationDamping;
        /// <summary>
        /// Same scheme for height. At zero the camera keeps its current height.
        /// </summary>
        [SerializeField] private float heightDamping;

        // Use this for initialization
        void Start() { }

        //// Update is called once per frame
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only the damped yaw is used for the offset, so the target's pitch and roll never
            // move the camera.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
