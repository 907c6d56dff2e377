// Stand-in for Unity's UI package (UnityEngine.UI): the widgets' state that the game's scripts set
// and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float _value;
        public float minValue;
        public float maxValue = 1;

        /// <summary>
        /// Stays within minValue..maxValue.
        /// </summary>
        public float value
        {
            get { return _value; }
            set { _value = System.Math.Clamp(value, minValue, maxValue); }
        }
    }
}
