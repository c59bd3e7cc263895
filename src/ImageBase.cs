/*
 * Base class that finds this object's Image on first use, keeps it, and implements IVisible by
 * enabling or disabling it; subclasses such as ButtonBase override Show and Hide to switch more.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Image))]
    public class ImageBase : ServicesProviderCommon, IVisible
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
