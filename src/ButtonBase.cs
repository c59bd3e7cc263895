/*
 * Image-backed button whose Show and Hide also switch its Button component and every other
 * MonoBehaviour on this object and its children, while Innactive only blocks clicks and hides the
 * image, leaving child behaviours as they are.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class ButtonBase : ImageBase, IVisible
    {
        private Button button;

        protected Button Button
        {
            get { return GetButton(); }
            set { button = value; }
        }

        /// <summary>
        /// Looks the Button up on first access and keeps it; the setter can replace the cached
        /// reference.
        /// </summary>
        private Button GetButton()
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }

            return button;
        }

        public override void Show()
        {
            ChangeVisibleChildrens(true);
            Button.enabled = true;
            base.Show();
        }

        public override void Hide()
        {
            ChangeVisibleChildrens(false);
            Button.enabled = false;
            base.Hide();
        }

        public void Innactive()
        {
            Button.enabled = false;
            base.Hide();
        }

        private void ChangeVisibleChildrens(bool isVisible)
        {
            // GetComponentsInChildren also returns this object's own components, so this script is
            // filtered out and its enabled state is left alone.
            GetComponentsInChildren<MonoBehaviour>()
                .Where(x => x != this)
                .ToList()
                .ForEach(x => x.enabled = isVisible);
        }
    }
