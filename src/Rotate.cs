using UnityEngine;

/// <summary>
/// Turns the CameraController on this object 90 degrees about y by editing its CameraRotation.
/// </summary>
public class Rotate : MonoBehaviour
    {
        public void RotateMy()
        {
            var c = GetComponent<CameraController>();
            c.CameraRotation = new Vector3(c.CameraRotation.x, c.CameraRotation.y + 90, c.CameraRotation.z);
        }
    }
