// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button, Slider) and UnityEngine.Events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public Image image;
        public float maxValue = 1;
        float current;
        public float value { get { return current; } set { current = System.Math.Max(0, System.Math.Min(maxValue, value)); } }
    }
}
