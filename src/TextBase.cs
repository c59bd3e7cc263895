/*
 * Base class for text widgets: it caches this object's Text on first use and implements IVisible
 * by enabling or disabling it. Unlike ImageBase's, these Show and Hide methods aren't virtual.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Text))]
    public class TextBase : ServicesProviderCommon, IVisible
    {
        private Text text;

        protected Text Text
        {
            get { return GetText(); }
            set { text = value; }
        }

        private Text GetText()
        {
            if (text == null)
            {
                text = GetComponent<Text>();
            }

            return text;
        }

        public void Show()
        {
            Text.enabled = true;
        }

        public void Hide()
        {
            Text.enabled = false;
        }
    }
