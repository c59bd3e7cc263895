/*
 * Turns the car about the midpoint of its wheels around the vertical axis. The turn is either the
 * steering angle that subclasses set through AngleTarget, or a small self-correction from the
 * angle to the road when there is no input. Subclasses call ExecuteRotation once per frame, and
 * manual input restarts a timer that holds the correction off for DelayAutopilot seconds.
 * Collisions with objects tagged Wall record which side was touched.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(CarAxisInitializer), typeof(CarDeclinationPhysics))]
public class CarRotator : ServicesProviderRace
{
    public float AngleAutopilot = 5; //delta angle for autopilot
    [Tooltip("seconds")]
    public float DelayAutopilot = 1f; //delay for enable autopilot because we have reset angle before it
    public float Sensivity = 500f; //коэ чувствительности
    public float LimitAngle = 100f;
    public float SpeedRestore = 7f;
    protected float AngleTarget;
    public float AngleLast { get; private set; }
    private CarAxisInitializer carAxisInitializer;
    private Timer timerEnableAutopilot;
    private CarDeclinationPhysics carPhysics;
    private DirectionType CollideDirecion;

    void Awake()
    {
        timerEnableAutopilot = new Timer(0);
        carAxisInitializer = GetComponent<CarAxisInitializer>();
        carPhysics = GetComponent<CarDeclinationPhysics>();
    }

    public void SetAngle(float value)
    {
        AngleTarget = value;
    }

    public void ExecuteRotation(bool isManualControll, float speedRotate = 1)
    {
        // The per-frame turn scales with deltaTime: AngleTarget 10, speedRotate 5 and a 0.02 s
        // frame give 1 degree.
        var angle = AngleTarget * speedRotate * Time.deltaTime;
        AngleLast = AngleTarget * speedRotate;
        var angleToRoad = Helper.GetAngleToRoad(transform, false);
        // Self-correction applies only when the car is within AngleAutopilot degrees of the road
        // heading, no input came this frame and the post-input delay has run out.
        if (Mathf.Abs(angleToRoad) <= AngleAutopilot && !isManualControll && timerEnableAutopilot.IsExpired())
        {
            ExecuteAutoRotate(angleToRoad * 2 * Time.deltaTime);
        }
        else if (!IsRotateToWall())
        {
            RotateOnAngle(angle);
            carPhysics.UpdatePhysics(angle);
        }

        if (isManualControll)
        {
            timerEnableAutopilot.Start(DelayAutopilot); //disable autopilot after manual controll
        }
    }

	private bool IsRotateToWall()
	{
		return false;
	}

    void OnCollisionEnter(Collision collision)
    {
        SetCollideDirecion(collision);
    }

    void OnCollisionStay(Collision collision)
    {
        SetCollideDirecion(collision);
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.gameObject.tag == "Wall")
        {
            CollideDirecion = DirectionType.None;
        }
    }

    private void SetCollideDirecion(Collision collision)
    {
        if (collision.collider.gameObject.tag == "Wall")
        {
            // A first contact at smaller x than the car gives Right, otherwise Left.
            var isLeftSide = transform.position.x > collision.contacts.First().point.x;
            CollideDirecion = isLeftSide ? DirectionType.Right : DirectionType.Left;
        }
    }

    protected virtual void ExecuteAutoRotate(float angle)
    {
        RotateOnAngle(angle);
    }

    /// <summary>
    /// Pivots about the wheel centre instead of the transform origin, after passing the same angle
    /// to the declination physics.
    /// </summary>
    protected void RotateOnAngle(float angle)
    {
        carPhysics.UpdatePhysics(angle);
        transform.RotateAround(carAxisInitializer.CenterWheels.transform.position, Vector3.up, angle);
    }
}
