// A stand-in for Unity, not Unity: UnityEvents, and the UI and TextMesh Pro components the scripts use.
// Nothing is drawn; the host reads the components.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        /// <summary>A copy for an instantiated object: listeners on the copied objects move to their copies.</summary>
        internal UnityEventBase CopyWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in calls)
                copy.calls.Add(d.Target is Object target && map.TryGetValue(target, out Object moved) ? Delegate.CreateDelegate(d.GetType(), moved, d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Plain fields here, so changing the range leaves the current value unclamped, unlike
        /// Unity, whose minValue and maxValue setters clamp it again.
        /// </summary>
        public float minValue, maxValue = 1f;
        [SerializeField] float current;

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
