/*
 * Steers the car with an on-screen wheel: a drag that starts inside the helm image turns AngleHelm
 * by the drag distance. The target angle handed to CarRotator is the helm angle plus the car's
 * angle to the road. With no touch the car is hands-off, so the inherited self-correction calls
 * the override here, which eases the helm back to zero before turning.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CarSteeringController : ControllerSwitcher
{
    public float SpeedRotate = 5;
    public float AngleHelm { get; private set; }
    private float sensivity
    {
        // With the default Sensivity of 500 this is 0.1, so a 20-pixel drag moves the helm 2
        // degrees.
        get { return Sensivity/5000f; }
    }
    private Vector2 leftTopScreen;
    private Vector2 rightBottomScreen;
    private bool isSwipe;
    private Vector3[] corners = new Vector3[4];
    private Image HelmImage;

    void Start()
    {
        Init();
        var helmGameObject = GameObject.FindGameObjectWithTag("HelmImage");
        if (helmGameObject == null)
        {
            throw new Exception(String.Format("Help object with tag {0} not found in scene", "HelmImage"));
        }
        HelmImage = helmGameObject.GetComponent<Image>();
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so entries 1 and 3
        // are the opposite corners that touch positions are compared with.
        HelmImage.rectTransform.GetWorldCorners(corners);
        leftTopScreen = corners[1];
        rightBottomScreen = corners[3];
    }

    protected override ControllerType GetMyType()
    {
        return ControllerType.Steering;
    }
    private float lastAngleHelm;
    protected override void ExecuteAutoRotate(float angle)
    {
        if (AngleHelm == 0)
        {
            RotateOnAngle(0);
        }
        else
        {
            // The helm steps toward zero without crossing it: at SpeedRestore 7 and a 0.02 s
            // frame, a helm of 0.1 becomes 0 instead of -0.04.
            var restoreValue = SpeedRestore * Time.deltaTime;
            if (AngleHelm > 0)
            {
                AngleHelm -= restoreValue;
                if (AngleHelm < 0)
                {
                    AngleHelm = 0;
                }
            }
            else
            {
                AngleHelm += restoreValue;
                if (AngleHelm > 0)
                {
                    AngleHelm = 0;
                }
            }
        }
        RecalculateAngle();
        RotateOnAngle(AngleTarget * SpeedRotate * Time.deltaTime);
    }

    private bool IsTapOnHelm(Vector2 position)
    {
        if (position.x >= leftTopScreen.x && position.x <= rightBottomScreen.x &&
            position.y >= rightBottomScreen.y && position.y <= leftTopScreen.y)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        var directionType = DirectionType.None;
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            // A drag latches once it begins on the helm and keeps steering outside the helm until
            // every finger is lifted.
            if (!isSwipe && IsTapOnHelm(touch.position))
            {
                isSwipe = true;
            }
            if (isSwipe)
            {
                var sens = touch.deltaPosition.magnitude;
                directionType = DirectionType.Right;
                if (touch.deltaPosition.x < 0)
                {
                    directionType = DirectionType.Left;
                    sens *= -1;
                }
                AngleHelm += sens * sensivity;
                AngleHelm = Mathf.Clamp(AngleHelm, -LimitAngle, LimitAngle);
            }
        }
        else
        {
            directionType = DirectionType.None;
            isSwipe = false;
        }
        RecalculateAngle();
        ExecuteRotation(directionType != DirectionType.None, SpeedRotate);
    }


    private void RecalculateAngle()
    {
        // Subtracting the negated road angle adds it: helm 10 and road angle -3 give a target of
        // 7.
        AngleTarget = AngleHelm - Helper.GetAngleToRoad(transform, false)*-1;
    }
}
