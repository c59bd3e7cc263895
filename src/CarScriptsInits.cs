/*
 * Has no logic; its RequireComponent attributes make Unity add the car's required components when
 * it is attached.
 */
using UnityEngine;

[RequireComponent(typeof(CarDeclinationPhysics), typeof(CarInfo), typeof(CarControllerMove))]
[RequireComponent(typeof(CarSteeringController), typeof(CarSwipeController), typeof(ControllerSwitcher))]
[RequireComponent(typeof(CarAxisInitializer), typeof(CarCollideHandler), typeof(ControllerSwitcher))]
[RequireComponent(typeof(CarVisualRotateWheelsControllers))]
public class CarScriptsInits : MonoBehaviour {
    public CarScriptsInits() {
    }
}
