/*
 * Animates the wheel meshes. Each frame it spins all four wheels at the rate that matches the
 * car's speed. It also steers the two front wheels to the active rotator's last angle. Wheel
 * circumferences are measured once in Start. The rotator reference comes only from
 * ControllerChanged events, which is why registration happens in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(CarAxisInitializer), typeof(CarControllerMove))]
[RequireComponent(typeof(CarRotator))]
public class CarVisualRotateWheelsControllers : ServicesProviderRace, IEventHandler {
    CarAxisInitializer carAxisInitializer = null;
    CarControllerMove carControllerMove = null;
    CarRotator carRotator = null;

    /// <summary>
    /// Filled once in Start; Dictionary.Add throws if the same wheel is added twice.
    /// </summary>
    Dictionary<MeshFilter, float> circumferenceByWheel = new Dictionary<MeshFilter, float>();

    float speedCar {
        get {
            return carControllerMove.SpeedCurrent;
        }
    }

    private void Awake() {
        EventSystemCommon.Registrate(this);
    }

    private void Start() {
        carAxisInitializer = GetComponent<CarAxisInitializer>();
        carControllerMove = GetComponent<CarControllerMove>();

        CalculateCircumferences(carAxisInitializer.WheelFL);
        CalculateCircumferences(carAxisInitializer.WheelFR);
        CalculateCircumferences(carAxisInitializer.WheelRL);
        CalculateCircumferences(carAxisInitializer.WheelRR);
    }

    public void EventHandler(IEvent gameEvent) {
        if (gameEvent is ControllerChanged) {
            carRotator = (gameEvent as ControllerChanged).Controller;
        }
    }

    void CalculateCircumferences(MeshFilter wheel) {
        // Renderer bounds are in world space, so the diameter includes the wheel's scale.
        var diametr = wheel.GetComponent<MeshRenderer>().bounds.size.y;
        var circle = Mathf.PI * diametr;

        circumferenceByWheel.Add(wheel, circle);
    }

    void Update() {
        foreach (var wheelCircumference in circumferenceByWheel) {
            var wheel = wheelCircumference.Key;
            var circumference = wheelCircumference.Value;

            // speed rotate wheel by circle
            var circleByTime = speedCar / circumference;
            wheel.gameObject.transform.Rotate(circleByTime * 360 * Time.deltaTime, 0.0f, 0.0f);
        }

        RotateWheel(carAxisInitializer.WheelFL);
        RotateWheel(carAxisInitializer.WheelFR);
    }

    void RotateWheel(MeshFilter wheel) {
        // Steering is limited to ±30 degrees whatever angle the rotator reports.
        var angle = Mathf.Clamp(carRotator.AngleLast, -30.0f, 30.0f);
        // Yaw is set to the steering angle minus the current z angle, and the x spin from Update
        // is kept.
        wheel.transform.localEulerAngles = new Vector3(wheel.transform.localEulerAngles.x, angle - wheel.transform.localEulerAngles.z, wheel.transform.localEulerAngles.z);
    }
}
