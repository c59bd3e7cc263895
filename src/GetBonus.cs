using UnityEngine.EventSystems;

/// <summary>
/// A click shows the ad of this bonus.
/// </summary>
public class GetBonus : ServicesProviderCommon, IPointerClickHandler
{
    public AdsType AdsType;

    public void OnPointerClick(PointerEventData eventData)
    {
        UnityAds.ShowAd(AdsType);
    }
}
