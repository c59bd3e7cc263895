/*
 * Each frame sets the object's rotation from the CameraRotation Euler angles, overwriting any
 * other rotation.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Euler degrees.
    /// </summary>
    public Vector3 CameraRotation;

    private void Update()
    {
        transform.rotation = Quaternion.Euler(CameraRotation);
    }
}
