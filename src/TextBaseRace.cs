/*
 * Same cached Text and IVisible toggling as TextBase, but derived from ServicesProviderRace, so
 * text widgets such as ComboOppositText can reach race services like ComboService.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Text))]
    public class TextBaseRace : ServicesProviderRace,IVisible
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
