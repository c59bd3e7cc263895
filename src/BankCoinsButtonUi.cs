/*
 * Clicking this element asks the UnityAds service to show the coins ad.
 */
using UnityEngine.EventSystems;

    public class BankCoinsButtonUi : ServicesProviderCommon, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            UnityAds.ShowAd(AdsType.Coins);
        }
    }
