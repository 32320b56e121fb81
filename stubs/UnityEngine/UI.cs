// Stand-in for Unity's uGUI (UnityEngine.UI), UnityEvents (UnityEngine.Events) and the event
// system interfaces the scripts implement (UnityEngine.EventSystems). Nothing is drawn; texts,
// images, buttons, sliders, scrollbars and input fields keep their state, and the player presses
// buttons and moves sliders. A press on an inactive or non-interactable button does nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Persistent calls name a target object and a method, as the editor saves them, so a clone calls its own parts.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
            public object[] args;
        }

        public List<PersistentCall> calls;
        [NonSerialized] List<Delegate> runtime;
        protected List<Delegate> Runtime => runtime ??= new List<Delegate>();

        public void AddPersistentListener(Object target, string method, params object[] args) =>
            (calls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, method = method, args = args });

        protected void InvokeAll(object[] dynamicArgs)
        {
            foreach (PersistentCall c in (calls ?? new List<PersistentCall>()).ToList())
            {
                if (c.target == null) continue;
                object[] args = c.args != null && c.args.Length > 0 ? c.args : dynamicArgs;
                MethodInfo m = Engine.FindMethod(c.target.GetType(), c.method, args.Length)
                               ?? Engine.FindMethod(c.target.GetType(), c.method, 0);
                if (m == null) { Debug.LogError("Missing method " + c.method + " on " + c.target.name); continue; }
                object[] call = m.GetParameters().Select((p, i) => Engine.Convert(args[i], p.ParameterType)).ToArray();
                try { m.Invoke(c.target, call); }
                catch (TargetInvocationException e) { Engine.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.method + ")"); }
            }
            foreach (Delegate d in Runtime.ToList()) d.DynamicInvoke(dynamicArgs);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a) => Runtime.Add(a);
        public void RemoveListener(UnityAction a) => Runtime.Remove(a);
        public void Invoke() => InvokeAll(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) => Runtime.Add(a);
        public void RemoveListener(UnityAction<T0> a) => Runtime.Remove(a);
        public void Invoke(T0 arg) => InvokeAll(new object[] { arg });
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; public int fontSize = 14; }
    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable && enabled;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap on the button: only an active, interactable button clicks.</summary>
        public bool Press()
        {
            if (!gameObject.activeInHierarchy || !IsInteractable()) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        float current;
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.RoundToInt(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float current;
        public float value
        {
            get => current;
            set { float v = Mathf.Clamp01(value); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public int caretPosition;
        /// <summary>Lays the field out again; the caret goes to the end of the text laid out.</summary>
        public void Rebuild(CanvasUpdate update) { if (update == CanvasUpdate.Layout) caretPosition = text.Length; }
        /// <summary>Selecting the field tells its object's select handlers, as the event system does.</summary>
        public void Select()
        {
            foreach (var h in gameObject.GetComponents<UnityEngine.EventSystems.ISelectHandler>())
                h.OnSelect(new UnityEngine.EventSystems.BaseEventData());
        }
    }

    public class CanvasScaler : Behaviour { public float scaleFactor = 1f; }
}
