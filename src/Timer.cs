using UnityEngine;

/// <summary>
/// Counts game time from its start.
/// </summary>
public class Timer
{
    private float startTime;

    public float Duration { get; private set; }

    public Timer(float seconds)
    {
        Start(seconds);
    }

    public void Start(float seconds)
    {
        Duration = seconds;
        startTime = Time.time;
    }

    public bool IsExpired()
    {
        return Time.time - startTime >= Duration;
    }

    /// <summary>
    /// True once a period: when expired it restarts itself with the same duration.
    /// </summary>
    public bool IsReset()
    {
        if (!IsExpired())
        {
            return false;
        }

        Start(Duration);
        return true;
    }
}
