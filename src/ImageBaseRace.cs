/*
 * Same cached Image and IVisible toggling as ImageBase, but derived from ServicesProviderRace, so
 * subclasses can also reach race services such as RaceManager and ComboService.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Image))]
    public class ImageBaseRace : ServicesProviderRace,IVisible
    {
        private Image image;

        protected Image Image
        {
            get { return GetImage(); }
            set { image = value; }
        }

        private Image GetImage()
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }

            return image;
        }

        public virtual void Show()
        {
            Image.enabled = true;
        }

        public virtual void Hide()
        {
            Image.enabled = false;
        }
    }
