/*
 * Holds a list of objects, checks it with Helper.NullCheck on Start and can activate all of them
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectContainer : MonoBehaviour
{
    public List<GameObject> Objects; 

    void Start()
    {
        Helper.NullCheck(Objects);
    }

    public void EnableAll()
    {
        Objects.ForEach(x => x.SetActive(true));
    }
}
