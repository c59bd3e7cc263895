using System;
using UnityEngine;

public static class Helper
{
    /// <summary>
    /// Throws when a required reference is null or a destroyed object.
    /// </summary>
    public static void NullCheck(object value)
    {
        if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
        {
            throw new NullReferenceException("A required reference is not set");
        }
    }

    public static GameObject FindRaceServicesObject()
    {
        return GameObject.FindGameObjectWithTag("RaceServices");
    }

    public static GameObject FindCommonServicesObject()
    {
        return GameObject.FindGameObjectWithTag("CommonServices");
    }

    /// <summary>
    /// Signed degrees about the up axis from the car's forward to the road: a car turned 10
    /// degrees right gives -10.
    /// </summary>
    public static float GetAngleToRoad(Transform transform, bool isBackward)
    {
        return GetSignedAngle(transform.forward, isBackward ? Vector3.back : Vector3.forward);
    }

    public static float M_SToKm_H(float speed)
    {
        return speed * 3.6f;
    }

    public static Color GetColorByColorKey(SettingsHolder settingsHolder, string colorKey)
    {
        var colors = settingsHolder.Settings["colors"];
        return new Color((float)colors["r"][colorKey], (float)colors["g"][colorKey], (float)colors["b"][colorKey]);
    }

    private static float GetSignedAngle(Vector3 from, Vector3 to)
    {
        var angle = (Mathf.Atan2(to.x, to.z) - Mathf.Atan2(from.x, from.z)) * Mathf.Rad2Deg;
        if (angle > 180)
        {
            angle -= 360;
        }
        else if (angle <= -180)
        {
            angle += 360;
        }

        return angle;
    }
}
