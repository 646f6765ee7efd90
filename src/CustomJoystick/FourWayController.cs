/*
 * Moves this object at one unit per second along one of four directions snapped from joystick
 * input, relative to the main camera. Awake caches the camera transform. Update finds the
 * direction closest to the input and moves the object along it.
 */
using UnityEngine;

namespace CustomJoystick
{

    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;
        Vector3[] directionalVectors = new Vector3[4] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

        void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        void Update()
        {
            Vector3 axisDirection = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));

            // The test uses squared length, so input shorter than about 0.003 moves nothing.
            if (axisDirection.sqrMagnitude < 0.00001f)
                return;

            // For example, input (0.3, 0, 0.8) has dot products of 0.8, -0.8, 0.3 and -0.3, so
            // forward wins. The comparison is strict, so a tie keeps the earlier entry.
            Vector3 closestDirection = directionalVectors[0];
            float closestDot = Vector3.Dot(axisDirection, closestDirection);
            for (int i = 1; i < directionalVectors.Length; i++)
            {
                float dot = Vector3.Dot(axisDirection, directionalVectors[i]);
                if (dot > closestDot)
                {
                    closestDirection = directionalVectors[i];
                    closestDot = dot;
                }
            }

            // Turns the chosen direction from the camera's space into the world, then flattens it so
            // camera pitch does not lift it.
            Vector3 camSpaceClosestDirection = _mainCameraTransform.TransformDirection(closestDirection);
            camSpaceClosestDirection.y = 0;
            // Normalizing keeps the speed at one unit per second after flattening. If the camera
            // looks straight down, forward and back flatten to zero and the object does not move.
            camSpaceClosestDirection.Normalize();

            transform.position += camSpaceClosestDirection * Time.deltaTime;
        }
    }
}
