using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches one MonoBehaviour per requested type: the first GetService call for a type takes that
/// component from the given object and throws if it's missing, and later calls return the cached
/// one even when a different object is passed.
/// </summary>
public class ServicesHolder
    {
        private readonly Dictionary<Type, MonoBehaviour> services = new Dictionary<Type, MonoBehaviour>();

        public T GetService<T>(GameObject servicesObject) where T : MonoBehaviour
        {
            if (!services.ContainsKey(typeof(T)))
            {
                var searchedObject = servicesObject.GetComponent<T>();

                if (searchedObject == null)
                {
                    throw new Exception(string.Format("Service {0} not found on {1} object", typeof(T), servicesObject));
                }

                services.Add(typeof(T), searchedObject);
            }

            return services[typeof(T)] as T;
        }
    }
