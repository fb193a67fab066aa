/*
 * Stand-in for the engine's UI (UnityEngine.UI Graphic, Image, Text, Button) and the event type
 * a Button's clicks go through (UnityEngine.Events). The host wires and invokes the clicks.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color { a = 1 };
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
