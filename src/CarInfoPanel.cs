/*
 * Fills the car info panel from the cars section of the settings for a given car name, and
 * switches the buy button between usable and inactive depending on whether the player owns that
 * car. It refills itself whenever a BoughtСarEvent arrives, so the panel reflects a purchase
 * straight away.
 */
using UnityEngine;
using UnityEngine.UI;

    public class CarInfoPanel : ServicesProviderCommon, IEventHandler
    {
        public GameObject ButtonBuyObject;
        public Image ButtonInactiveImage;

        public Text SpeedText, PowerText, RankText, ClassText, BonusText, CostText, CarNameText;

        private void Start()
        {
            Helper.NullCheck(ButtonInactiveImage);
            Helper.NullCheck(SpeedText);
            Helper.NullCheck(PowerText);
            Helper.NullCheck(RankText);
            Helper.NullCheck(ClassText);
            Helper.NullCheck(BonusText);
            Helper.NullCheck(CostText);
            Helper.NullCheck(CarNameText);
            Helper.NullCheck(ButtonBuyObject);
        }

        public void ShowCarParameters(string carName)
        {
            SpeedText.text = SettingsHolder.Settings["cars"]["speed"][carName].ToString();
            // Power is shown as one minus the side-damage setting, so a damageSide of 0.25
            // displays 0.75.
            PowerText.text = (1 - (float)SettingsHolder.Settings["cars"]["damageSide"][carName]).ToString();
            CostText.text = SettingsHolder.Settings["cars"]["cost"][carName].ToString();
            RankText.text = SettingsHolder.Settings["cars"]["rank"][carName].ToString();
            ClassText.text = SettingsHolder.Settings["cars"]["class"][carName].ToString();
            CarNameText.text = carName;

            var buyButton = ButtonBuyObject.GetComponent<ButtonBase>();

            // Ownership is judged only by the car's key in BoughtCars, whatever colors are listed
            // under it.
            if (CommonDataLoader.PlayerData.BoughtCars.ContainsKey(carName))
            {
                // Innactive blocks clicks and hides the button's own image but leaves its children
                // enabled, and the separate inactive image is shown in its place.
                buyButton.Innactive();
                ButtonInactiveImage.enabled = true;

            }
            else
            {
                buyButton.Show();
                ButtonInactiveImage.enabled = false;
            }
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is BoughtСarEvent)
            {
                ShowCarParameters((gameEvent as BoughtСarEvent).Name);
            }
        }
    }
