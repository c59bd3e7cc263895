/*
 * Base class for popup spawners: Spawn clones a prefab, parents it to the root of this object's
 * hierarchy and places it at this object's position.
 */
using UnityEngine;

    public class GeneratorUi : ServicesProviderRace
    {
        protected GameObject Spawn(GameObject prefab)
        {
            var instance = Instantiate(prefab);
            instance.transform.parent = transform.root;
            instance.transform.position = transform.position;

            return instance;
        }
    }
