/*
 * Pushes the car forward on every physics step with an acceleration that falls off as speed nears
 * the top speed held by WheelsPhysics. Once TimeLockY has expired, it freezes the body's height.
 */
using UnityEngine;

public abstract class MoveControllerBase : ServicesProviderRace
{
    public float KAcceleration = 1;
    protected Timer TimeLockY = new Timer(2);
    private Rigidbody _rigidBody;
    private float time;
    private bool collide;
    private WheelsPhysics carControllerPhysics;
    private bool logSHowed;

    public float SpeedCurrent
    {
        get { return Rigidbody.velocity.magnitude; }
    }

    protected Rigidbody Rigidbody
    {
        get { return GetRigidBody(); }
    }

    protected abstract float GetDefaultAcceleration();

    private void Update()
    {
        if (TimeLockY != null && TimeLockY.IsExpired())
        {
            // Clearing the timer makes the freeze happen only once.
            TimeLockY = null;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        }
        if (!logSHowed)
        {
            if (Helper.M_SToKm_H(SpeedCurrent) >= 100)
            {
                logSHowed = true;
            }
            else
            {
                // Counts the seconds spent below 100 km/h until that speed is first reached.
                time += Time.deltaTime;
            }

        }
    }

    private void FixedUpdate()
    {
        if (carControllerPhysics == null)
        {
            carControllerPhysics = GetComponent<WheelsPhysics>();
        }
        var acceleration = GetAcceleration();
        carControllerPhysics.Move(acceleration * KAcceleration, acceleration * KAcceleration, 0);
    }

    private float GetAcceleration()
    {
        var topSpeed = carControllerPhysics.M_Topspeed;
        var acceleration = GetDefaultAcceleration();
        // A default of 10, speed 25 and top 100 give 10 × (1 − 0.25^1.5) = 8.75; at top speed the
        // result is 0, and above it negative.
        return acceleration * (1 - Mathf.Pow(SpeedCurrent / topSpeed, 1.5f));
    }

    private Rigidbody GetRigidBody()
    {
        if (_rigidBody == null)
        {
            _rigidBody = GetComponent<Rigidbody>();
        }
        return _rigidBody;
    }
}
