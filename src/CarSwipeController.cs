/*
 * Steers while a finger is held on the left or right half of the screen, moving the target angle
 * by Sensivity degrees per second up to ±LimitAngle and easing it back to zero on release.
 */
using UnityEngine;

[RequireComponent(typeof(CarRotator))]
public class CarSwipeController : ControllerSwitcher
{
    public float HelpLevel = 1000f;

    private void Start()
    {
        Init();
    }

    void Update()
    {
        var directionType = DirectionType.None;
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            // A touch exactly on the middle column gives no direction.
            if (touch.position.x < Screen.width / 2)
            {
                directionType = DirectionType.Left;
            }
            else if (touch.position.x > Screen.width / 2)
            {
                directionType = DirectionType.Right;
            }
        }
        directionType = RecalculateAngle(directionType);
        ExecuteRotation(directionType != DirectionType.None);
    }

    protected override ControllerType GetMyType()
    {
        return ControllerType.Swipe;
    }

    DirectionType RecalculateAngle(DirectionType directionType)
    {
        var delta = Sensivity * Time.deltaTime;
        if (NeedHelpAutoRotate())
        {
            // Beyond 65 degrees from the road, the angle is replaced without clamping by the road
            // angle times HelpLevel. The Help direction counts as manual input, so the base class
            // skips its own correction and restarts the delay.
            AngleTarget = Helper.GetAngleToRoad(transform, false)*HelpLevel;

            directionType = DirectionType.Help;
        }
        else
        {
            if (directionType == DirectionType.Left)
            {
                AngleTarget -= delta;
            }
            else if (directionType == DirectionType.Right)
            {
                AngleTarget += delta;

            }
            else
            {
                // Example: at SpeedRestore 7 and a 0.02 s frame, an angle of 10 falls to 8.6.
                AngleTarget = Mathf.Lerp(AngleTarget, 0, SpeedRestore * Time.deltaTime);
            }
            AngleTarget = Mathf.Clamp(AngleTarget, -LimitAngle, LimitAngle);
        }

        return directionType;
    }

    private bool NeedHelpAutoRotate()
    {
            var angle = Helper.GetAngleToRoad(transform, false);
            if (angle < -65 || angle > 65)
            {
                return true;
            }
        return false;
    }
}
