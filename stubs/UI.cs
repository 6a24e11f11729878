// Stand-in for the Unity engine: UI buttons and TextMesh Pro texts.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();
        /// <summary>
        /// Never null here, unlike Unity's image without a target graphic.
        /// </summary>
        public Image image = new();

        public class ButtonClickedEvent
        {
            private event Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }

    public class Image
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
        public bool enabled = true;
    }
}
