// Stand-in for the Unity engine: the UI components, the pointer events and the namespaces that the
// scripts import without using.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Button : MonoBehaviour
    {
    }

    public class Slider : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class Social
    {
    }
}
