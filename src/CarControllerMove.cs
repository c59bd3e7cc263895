/*
 * Sets up a race car's driving on Start: reads its top speed from the settings under the car's
 * name and raises it by a fifth when the double-speed ad bonus is held. Acceleration is left to
 * the base class, which asks GetDefaultAcceleration for the same per-name setting. The class also
 * listens for the crash-continue ad result and, when the ad finished, stands the car upright at
 * height 0.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class CarControllerMove : MoveControllerBase, IEventHandler
{
    private CarDeclinationPhysics carDeclinationPhysics;
    private CarAxisInitializer carAxisInitializer;
    private CarInfo carInfo;
    private WheelsPhysics wheelsPhysics;

    private void Start()
    {
        EventSystemCommon.Registrate(this);
        carInfo = GetComponent<CarInfo>();
        carAxisInitializer = GetComponent<CarAxisInitializer>();
	    wheelsPhysics = GetComponent<WheelsPhysics>();
        carDeclinationPhysics = GetComponent<CarDeclinationPhysics>();
        var topSpeed = (float)SettingsHolder.Settings["cars"]["speed"][carInfo.Name];

        wheelsPhysics.M_Topspeed = topSpeed;

        // Example: a speed setting of 50 becomes 60 with the bonus.
        if (BonusesAds.IsHasBonus(AdsType.DoubleSpeedBeforeRace))
        {
            wheelsPhysics.M_Topspeed *= 1.2f;
        }
    }

    public void EventHandler(IEvent gameEvent)
    {
        if (gameEvent is ContinueRaceAfterCrashAdsResultEvent)
        {
            var result = (gameEvent as ContinueRaceAfterCrashAdsResultEvent).Result;
            if (result == ShowResult.Finished)
            {
                transform.rotation = Quaternion.identity;
                transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                wheelsPhysics.Rigidbody.isKinematic = true;
                wheelsPhysics.Rigidbody.isKinematic = false;
            }
        }
    }

    protected override float GetDefaultAcceleration()
    {
        return (float)SettingsHolder.Settings["cars"]["acceleration"][carInfo.Name];
    }
}
