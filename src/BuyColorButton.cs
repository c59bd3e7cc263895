/*
 * Buys the color held by the assigned UI item for the car the CarSelector currently shows. When
 * the color isn't owned and coins cover its cost, it charges the cost, records the color as bought
 * and selected for that car, hides the color-info animator, saves preferences and raises a
 * ColorBoughtEvent. In every other case it raises a NoEnoughCoinsEvent. SetUiItem must be called
 * before a press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

    public class BuyColorButton : ServicesProviderCommon, IPointerDownHandler
    {
        private UIItem uiItem;
        private CarSelector carSelector;

        private GameObject VisibleInstanceCar
        {
            get { return carSelector.VisibleInstanceCar; }
        }

        private void Start()
        {
            carSelector = FindObjectOfType<CarSelector>();
            Helper.NullCheck(carSelector);

        }

        public void SetUiItem(UIItem uiItem)
        {
            this.uiItem = uiItem;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Counts as bought only when the car is bought and its list already holds this color
            // key; the BoughtCars lookup runs only after IsCarBought returns true.
            var isBought = carSelector.IsCarBought(VisibleInstanceCar.GetComponent<CarInfo>().Name) && CommonDataLoader.PlayerData.BoughtCars[VisibleInstanceCar.GetComponent<CarInfo>().Name].Contains(uiItem.ColorKey);
            var colorCost = uiItem.GetCost();
            var carName = VisibleInstanceCar.GetComponent<CarInfo>().Name;

            // Equal coins are enough: with 500 coins and a cost of 500 the purchase goes through
            // and leaves 0.
            if (!isBought && CommonDataLoader.PlayerData.Coins >= colorCost)
            {
                CommonDataLoader.PlayerData.IncrementCoins(-colorCost);
                CommonDataLoader.PlayerData.BoughtCars[carName].Add(uiItem.ColorKey);
                CommonDataLoader.PlayerData.SetCarColorKey(VisibleInstanceCar.GetComponent<CarInfo>().Name, uiItem.ColorKey);
                carSelector.ColourInfoAnimator.SetBool("isHidden", true);
                CommonDataLoader.SavePlayerPrefs();
                EventSystemCommon.AddEvent(new ColorBoughtEvent { ColorKey = uiItem.ColorKey });
            }
            else
            {
                // Also reached when the color is already owned, so an owned color raises the same
                // event as a shortfall.
                EventSystemCommon.AddEvent(new NoEnoughCoinsEvent());
            }
        }
    }
