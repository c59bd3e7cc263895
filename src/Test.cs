/*
 * Moves its object along world z at 50 units per second.
 */
using UnityEngine;
public class Test : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        transform.position += Vector3.forward * 50 * Time.deltaTime;
    }
}
