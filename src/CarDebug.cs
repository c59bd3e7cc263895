/*
 * Debug overlay that estimates speed and acceleration from position samples and prints them on
 * screen. A timer paces the sampling. Speed is the distance moved since the last sample divided by
 * timer.Duration, and acceleration is the change in speed over that same duration.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(CarAxisInitializer))]
[RequireComponent(typeof(CarRotator))]
public class CarDebug : MonoBehaviour {
    public float CurrentSpeed {
        get; private set;
    }

    float yShift = 0.0f;

    Rigidbody rigidBody = null;

    Vector3 lastPosition;

    float acceleration = 0.0f;
    Timer timer = null;
    CarAxisInitializer carAxisInitializer = null;

    CarRotator carControllerRotate = null;

    private void Awake() {
        timer = new Timer(0.0f);
        // First sample is taken once the 0.7 s start elapses.
        timer.Start(0.7f);

        rigidBody = GetComponent<Rigidbody>();
        carAxisInitializer = GetComponent<CarAxisInitializer>();

        carControllerRotate = GetComponent<CarRotator>();
    }

    private void Update() {
        // lastPosition starts at Vector3.zero, so the first sample measures the distance from the
        // world origin.
        if (timer.IsReset()) {
            var speedLast = CurrentSpeed;
            var speed = (transform.position - lastPosition).magnitude / timer.Duration;

            acceleration = (speed - speedLast) / timer.Duration;
            CurrentSpeed = speed;
            lastPosition = transform.position;
        }

        Debug.DrawRay(carAxisInitializer.CenterWheels.transform.position, Vector3.up * 20.0f, Color.blue);
    }

    private void OnGUI() {
        yShift = 0.0f;

        // Speed is stored in m/s and converted to km/h only for display.
        GUI.TextArea(new Rect(Screen.width / 2.0f + 150.0f, yShift, 150.0f, 40.0f), "v (км/ч): " + Helper.M_SToKm_H(CurrentSpeed).ToString());
        yShift += 40.0f;

        GUI.TextArea(new Rect(0.0f, yShift, 75.0f, 40.0f), "a (м/c*с):" + acceleration.ToString());
    }
}
