/*
 * Tilts CarBody sideways from the centrifugal force of a turn. UpdatePhysics takes the car's
 * rotation angle for the current frame, in degrees. It derives the turning radius from this
 * frame's travel, computes m·v²/r, and divides by four springs' stiffness to get a compression.
 * CarAxisInitializer then turns that compression into a roll angle about local z.
 */
using UnityEngine;

[RequireComponent(typeof(CarAxisInitializer), typeof(CarRotator))]
[RequireComponent(typeof(CarControllerMove))]
public class CarDeclinationPhysics : MonoBehaviour {
    public bool IsDisable = false;

    [Tooltip("kg/sm (force spring)")]
    public float GasSpringerK = 150.0f;

    public GameObject CarBody;

    float gasSpringerStiffness {
        // Converts kg per cm to N/m: multiplied by 100 cm per m and 9.8 N per kg, so 150 gives
        // 147000.
        get {
            return GasSpringerK * 100.0f * 9.8f;
        }
    }

    CarAxisInitializer carAxisInitializer = null;
    CarRotator carControllerRotate = null;
    CarControllerMove carControllerMove = null;

    private void Awake() {
        Helper.NullCheck(CarBody);

        carAxisInitializer = GetComponent<CarAxisInitializer>();
        carControllerRotate = GetComponent<CarRotator>();
        carControllerMove = GetComponent<CarControllerMove>();
    }

    private void Start() {
    }

    public void UpdatePhysics(float angle) {
        if (IsDisable) {
            return;
        }

        // A zero angle gives an infinite radius and zero force. A negative angle gives a negative
        // radius and force, and so roll the other way.
        var fullCentrifugalForce = GetCentrifugalForce(angle);

        var springSqueez = GetSqueezeGasSpringer(fullCentrifugalForce);
        var angleBody = carAxisInitializer.GetAngleBody(springSqueez);
        CarBody.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, angleBody);
    }

    public float GetCentrifugalForce(float angle) {
        // A standing car has no centrifugal force; its turning radius would be 0/0.
        if (carControllerMove.SpeedCurrent == 0.0f) {
            return 0.0f;
        }

        // Example: mass 1000, speed 20 and radius 50 give 8000 N.
        return GetComponent<Rigidbody>().mass * carControllerMove.SpeedCurrent * carControllerMove.SpeedCurrent / GetRadiusCircle(angle);
    }

    public float GetRadianRotate(float angle) {
        return Mathf.PI * angle / 180.0f;
    }

    public float GetRadiusCircle(float angle) {
        // Arc length travelled this frame divided by the frame's turn in radians gives the circle
        // radius.
        return (carControllerMove.SpeedCurrent * Time.deltaTime) / GetRadianRotate(angle);
    }

    public float GetSqueezeGasSpringer(float forse) {
        // Force shared over four springs. With 8000 N and 147000 N/m this gives about 0.0136.
        return forse / (gasSpringerStiffness * 4.0f);
    }
}
