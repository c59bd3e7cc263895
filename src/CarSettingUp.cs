/*
 * Debug tuning panel that binds to the first car created and edits its handling values live.
 * EventHandler caches the car's components and swaps the rotator when the controller changes. UI
 * callbacks each add a delta to a single value. Update mirrors the current values into Text
 * fields, but only while the race is started.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class CarSettingUp : ServicesProviderRace, IEventHandler {
    public Text RestoreText;
    public Text SensivityText;
    public Text LimitAngleText;
    public Text MassCarText;
    public Text SpringerKText;
    public Text LimitSpringText;
    public Text AngleAutopilot;
    public Text DelayAutopilot;

    GameObject car = null;
    CarControllerMove carControllerMove = null;
    CarRotator carRotator = null;
    CarDeclinationPhysics carPhysics = null;
    CarAxisInitializer carAxisInitializer = null;
    ControllerSwitcher controllerSwitcher = null;

    public void EventHandler(IEvent gameEvent) {
        // The car == null check ignores every CarCreatedEvent after the first.
        if (gameEvent is CarCreatedEvent && car == null) {
            car = (gameEvent as CarCreatedEvent).Car;
            carControllerMove = car.GetComponent<CarControllerMove>();
            // Picks the first enabled CarRotator, since a car can carry several.
            carRotator = car.GetComponents<CarRotator>().FirstOrDefault(x => x.enabled == true);
            carPhysics = car.GetComponent<CarDeclinationPhysics>();
            carAxisInitializer = car.GetComponent<CarAxisInitializer>();

            controllerSwitcher = car.GetComponent<ControllerSwitcher>();
            Helper.NullCheck(controllerSwitcher);
        }

        if (gameEvent is ControllerChanged) {
            // Replaces the cached rotator, so later edits go to the newly active controller.
            carRotator = (gameEvent as ControllerChanged).Controller;
        }
    }

    public void SetControllerType(int index) {
        // The index must match a ControllerType value. Listeners of the settings event then apply
        // it.
        CommonDataLoader.PlayerData.ControllerType = (ControllerType)index;
        EventSystemCommon.AddEvent(new ControllerSettingsChangedEvent());
    }

    public void AddSpeed(float value) {
        car.GetComponent<WheelsPhysics>().M_Topspeed += value;
    }

    public void AddSpeedRestore(float value) {
        carRotator.SpeedRestore += value;
    }

    public void AddSensivity(float value) {
        carRotator.Sensivity += value;
    }

    public void AddLimitAngle(float value) {
        carRotator.LimitAngle += value;
    }

    public void AddMassCar(int value) {
        carPhysics.GetComponent<Rigidbody>().mass += value;
    }

    public void AddGasSpringerK(int value) {
        // gasSpringerStiffness reads this on every call, so the change applies on the next
        // UpdatePhysics.
        carPhysics.GasSpringerK += value;
    }

    public void AddLimitPercentSqueezSpring(float value) {
        carAxisInitializer.MaxPercentSqeezeSpring += value;
    }

    public void AddAngleAutopilot(float value) {
        carRotator.AngleAutopilot += value;
    }

    public void AddDelayAutopilot(float value) {
        carRotator.DelayAutopilot += value;
        // Clamping with its own value as the upper bound only lifts negative delays to zero.
        carRotator.DelayAutopilot = Mathf.Clamp(carRotator.DelayAutopilot, 0.0f, carRotator.DelayAutopilot);
    }

    private void Update() {
        // Every cached reference must be set before the texts can be filled.
        if (car == null || RaceManager.GameState != GameState.Started || carRotator == null) {
            return;
        }

        RestoreText.text = carRotator.SpeedRestore.ToString();
        SensivityText.text = carRotator.Sensivity.ToString();
        LimitAngleText.text = carRotator.LimitAngle.ToString();

        MassCarText.text = carPhysics.GetComponent<Rigidbody>().mass.ToString();
        SpringerKText.text = carPhysics.GasSpringerK.ToString();
        LimitSpringText.text = carAxisInitializer.MaxPercentSqeezeSpring.ToString();

        AngleAutopilot.text = carRotator.AngleAutopilot.ToString();
        DelayAutopilot.text = carRotator.DelayAutopilot.ToString();
    }
}
