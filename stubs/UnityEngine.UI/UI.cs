// Stand-in for Unity's UI (UnityEngine.UI), so that the game's scripts run here: graphics hold their
// colour, text and sprite; buttons, sliders and toggles call their listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Selectable
    {
        private float current;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        // A new value, kept within 0..1 (Unity's default range), calls the listeners, as in Unity
        public float value
        {
            get { return current; }
            set
            {
                value = System.Math.Clamp(value, 0f, 1f);
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        private bool on;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
