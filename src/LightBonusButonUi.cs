/*
 * Highlights a garage bonus button when BonusesAds reports that the bonus for its ad type is held,
 * checking again at start and on every BunusChangedEvent.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Image))]
    public class LightBonusButonUi : ServicesProviderGarage, IEventHandler
    {
        public GetBonus GetBonus;
        public Image SelectedImage;
        public Image InactiveImage;
        public Image TogglImage;

        private void Start()
        {
            Helper.NullCheck(SelectedImage);
            Helper.NullCheck(InactiveImage);
            Helper.NullCheck(TogglImage);

            RefreshLighted();
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is BunusChangedEvent)
            {
                RefreshLighted();
            }
        }

        /// <summary>
        /// Takes the GetBonus component from this object when none was assigned in the inspector.
        /// When the bonus is held it shows the selected, inactive and toggle images and hides the
        /// GetBonus object's own Image; otherwise it only hides the selected image, leaving the
        /// others as they were.
        /// </summary>
        private void RefreshLighted()
        {
            if (GetBonus == null)
            {
                GetBonus = GetComponent<GetBonus>();
            }

            if (BonusesAds.IsHasBonus(GetBonus.AdsType))
            {
                SelectedImage.enabled = true;
                InactiveImage.enabled = true;
                TogglImage.enabled = true;
                GetBonus.GetComponent<Image>().enabled = false;
            }
            else
            {
                SelectedImage.enabled = false;
            }
        }
    }
