using UnityEngine;

/// <summary>
/// Drives the car's Rigidbody along its forward, never faster than M_Topspeed.
/// </summary>
public class WheelsPhysics : MonoBehaviour
{
    public Rigidbody Rigidbody;
    public float M_Topspeed = 50f;
    public float StartSpeed;

    private void Start()
    {
        Helper.NullCheck(Rigidbody);
        Rigidbody.velocity = transform.forward * StartSpeed;
    }

    /// <summary>
    /// The mean of the two accelerations speeds the car up over this frame; the brake slows it.
    /// </summary>
    public void Move(float accelerationLeft, float accelerationRight, float brake)
    {
        var speed = Rigidbody.velocity.magnitude + ((accelerationLeft + accelerationRight) / 2f - brake) * Time.deltaTime;
        Rigidbody.velocity = transform.forward * Mathf.Clamp(speed, 0f, M_Topspeed);
    }
}
