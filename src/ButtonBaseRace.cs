/*
 * Race-scene button that shows or hides its Image, its Button and the Text on its first child
 * together; each property looks its component up again on every access.
 */
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class ButtonBaseRace : ServicesProviderRace, IVisible
    {
        protected Image Image
        {
            get { return GetComponent<Image>(); }
        }

        protected Text Text
        {
            // Throws if the object has no children, and gives null when the first child has no
            // Text, which Hide and Show then skip.
            get { return transform.GetChild(0).GetComponent<Text>(); }
        }

        protected Button Button
        {
            get { return GetComponent<Button>(); }
        }

        public void Hide()
        {
            Image.enabled = false;
            Button.enabled = false;

            if (Text != null) Text.enabled = false;
        }

        public void Show()
        {
            Image.enabled = true;
            Button.enabled = true;

            if (Text != null) Text.enabled = true;
        }
    }
