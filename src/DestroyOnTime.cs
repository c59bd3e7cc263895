/*
 * Destroys its object once the time given to DestroyByTime has passed; without that call it never
 * does.
 */
using UnityEngine;

public class DestroyOnTime : MonoBehaviour
{
    private Timer timer;

    public void DestroyByTime(float seconds)
    {
        timer = new Timer(seconds);
    }

    private void Update()
    {
        if (timer != null && timer.IsExpired())
        {
            Destroy(gameObject);
        }
    }
}
