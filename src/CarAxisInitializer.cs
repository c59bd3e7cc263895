/*
 * Works out how far the car body tilts sideways for a given spring compression, using a triangle
 * built from the rear wheels. Awake creates a CenterWheels child at the midpoint of the two rear
 * wheels. It then fixes the angle alpha from the half track width and the spring length. It also
 * records the reference angle at zero compression. GetAngleBody is then called with a spring
 * delta, and the result is used as a body roll angle relative to that rest pose.
 */
using UnityEngine;

public class CarAxisInitializer : MonoBehaviour {
    public float testDelta;

    public MeshFilter WheelRR;
    public MeshFilter WheelRL;
    public MeshFilter WheelFR;
    public MeshFilter WheelFL;

    /// <summary>
    /// Half-angle in degrees at the body pivot, between the vertical spring and the line to a rear
    /// wheel. Example: half track 0.8 and spring 0.65 give atan(1.23), about 50.9.
    /// </summary>
    private float alpha;
    /// <summary>
    /// Angle from GetAngleBodyAndTopGasSpringer at zero compression, the baseline that GetAngleBody
    /// subtracts from.
    /// </summary>
    private float maxAngle;

    /// <summary>
    /// Fraction of the spring length the spring may compress or extend;
    /// GetAngleBodyAndTopGasSpringer clamps to it.
    /// </summary>
    public float MaxPercentSqeezeSpring = 0.6f;

    [Tooltip("lenght extra springer excluding wheel radius")]
    public float ExtraGasSpringerLenght = 0.3f; // 30 sm

    public float GasSpringerLenght {
        get {
            return WheelRadius + ExtraGasSpringerLenght;
        }
    }

    /// <summary>
    /// Point above the rear-axle midpoint by the spring length, taken as the body pivot.
    /// </summary>
    public Vector3 PivotCarBody {
        get {
            return CenterWheels.transform.position + Vector3.up * GasSpringerLenght;
        }
    }

    public GameObject CenterWheels {
        get; private set;
    }

    public float WheelRadius {
        get {
            // Half the vertical extent of the wheel mesh bounds, in mesh-local units.
            return WheelRR.mesh.bounds.size.y / 2.0f;
        }
    }

    /// <summary>
    /// Recomputed from the current transforms on every access, so it follows the wheel and pivot
    /// positions at call time.
    /// </summary>
    private float c {
        get {
            return Vector3.Distance(PivotCarBody, WheelRR.transform.position);
        }
    }

    private void Awake() {
        Helper.NullCheck(WheelRR);
        Helper.NullCheck(WheelRL);
        Helper.NullCheck(WheelFR);
        Helper.NullCheck(WheelFL);

        // find center position
        var centerPoint = WheelRR.transform.position + (WheelRL.transform.position - WheelRR.transform.position) / 2.0f;

        CenterWheels = new GameObject();
        // Parented to the car so the centre point moves with it.
        CenterWheels.transform.parent = transform;
        CenterWheels.transform.position = centerPoint;

        var a = GasSpringerLenght;
        var halfTrack = Vector3.Distance(WheelRR.transform.position, WheelRL.transform.position) / 2.0f;
        alpha = Mathf.Rad2Deg * Mathf.Atan(halfTrack / a);
        maxAngle = GetAngleBodyAndTopGasSpringer(0.0f);
    }

    // calculate the angle between the body and the gas springer
    public float GetAngleBody(float springDelta) {
        // Zero at rest; the sign depends on whether springDelta shortened or lengthened the
        // spring.
        return maxAngle - GetAngleBodyAndTopGasSpringer(springDelta);
    }

    /// <summary>
    /// Law-of-cosines angle between sides b and c, opposite the compressed spring side a.
    /// </summary>
    private float GetAngleBodyAndTopGasSpringer(float springDelta) {
        // limit
        var deltaLimit = GasSpringerLenght * MaxPercentSqeezeSpring;
        springDelta = Mathf.Clamp(springDelta, -deltaLimit, deltaLimit);

        var a = GasSpringerLenght - springDelta;
        var b = GetB(a);
        return Mathf.Rad2Deg * Mathf.Acos((b * b + c * c - a * a) / (2 * b * c));
    }

    // b = √{a^2 + c^2 – 2ac×cos(\alpha)}
    private float GetB(float a) {
        return Mathf.Sqrt(a * a + c * c - 2 * a * c * Mathf.Cos(alpha * Mathf.Deg2Rad));
    }

    private void Update() {
        Debug.DrawRay(PivotCarBody, transform.right * 10.0f);
    }
}
