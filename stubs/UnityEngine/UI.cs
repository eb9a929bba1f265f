// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, Button, Slider): plain state, no drawing (Unity is not available here).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform
        {
            // A UI object's transform is a RectTransform; a plain one is swapped for one on first use.
            get { return transform as RectTransform ?? gameObject.EnsureRectTransform(); }
        }
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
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
    }

    public class Slider : Selectable
    {
        private float m_MaxValue = 1f;
        private float m_Value;

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }

        // Clamped to 0..maxValue, as Unity's.
        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, 0f, m_MaxValue); }
        }
    }
}
