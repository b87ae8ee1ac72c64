using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Runs in LateUpdate, so the camera is placed after the target has moved this frame. Yaw and
    /// height are damped separately and the horizontal distance is never damped.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {

        // The target we are following
        [SerializeField]
        private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5.0f;
        /// <summary>
        /// This is multiplied by Time.deltaTime to get the lerp factor. Zero keeps the camera's yaw
        /// fixed, and factors above 1 clamp to a snap.
        /// </summary>
        [SerializeField]
        private float rotationDamping;
        /// <summary>
        /// Same rule for height: zero keeps the camera at its current height.
        /// </summary>
        [SerializeField]
        private float heightDamping;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target) return;



            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            // Damping starts from the camera's own pose, so the smoothing carries over from frame
            // to frame.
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
            // Example: distance 10 and yaw 0 put the camera at target minus (0, 0, 10). The y set
            // here is overwritten next.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
