/*
 * Base for components that reach the common services. It finds the object tagged CommonServices on
 * first access and caches it. Each service property asks a ServicesHolder for that component type
 * on the object.
 */
using UnityEngine;

/// <summary>
/// Lazy access to the common services, which all live as components on one scene object.
/// </summary>
public class ServicesProviderCommon : MonoBehaviour
{
    private readonly ServicesHolder servicesHolder = new ServicesHolder();
    private GameObject commonServicesObject;

    protected GameObject CommonServicesObject
    {
        get { return GetCommonServicesObject(); }
    }

    public SettingsHolder SettingsHolder
    {
        get { return servicesHolder.GetService<SettingsHolder>(CommonServicesObject); }
    }

    public CommonDataLoader CommonDataLoader
    {
        get { return servicesHolder.GetService<CommonDataLoader>(CommonServicesObject); }
    }

    public EventSystemCommon EventSystemCommon
    {
        get { return servicesHolder.GetService<EventSystemCommon>(CommonServicesObject); }
    }

    public BonusesAds BonusesAds
    {
        get { return servicesHolder.GetService<BonusesAds>(CommonServicesObject); }
    }

    public UnityAds UnityAds
    {
        get { return servicesHolder.GetService<UnityAds>(CommonServicesObject); }
    }

    private GameObject GetCommonServicesObject()
    {
        // Unity's null check also treats a destroyed object as null, so after the services object
        // is destroyed the tag search runs again.
        if (commonServicesObject == null)
        {
            commonServicesObject = Helper.FindCommonServicesObject();
        }

        return commonServicesObject;
    }
}
