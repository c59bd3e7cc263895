/*
 * Base class for slider widgets that finds this object's Slider on first use and keeps it; the
 * setter can replace the cached reference.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Slider))]
    public class SliderBase : ServicesProviderCommon
    {
        private Slider slider;

        protected Slider Slider
        {
            get { return GetSlider(); }
            set { slider = value; }
        }

        private Slider GetSlider()
        {
            if (slider == null)
            {
                slider = GetComponent<Slider>();
            }

            return slider;
        }
    }
