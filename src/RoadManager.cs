/*
 * Road width and lane count, read by HealthSpawner to place pickups.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour
{
    public float RoadWidth = 20f;
    public int Lines = 4;
}
