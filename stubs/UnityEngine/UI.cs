// A stand-in for Unity: the UI components (Button, Image, Text, InputField) and UnityEvent with
// the wiring that a scene sets (target, method, argument) and the listeners added at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : Events.UnityEvent<string>
        {
        }

        public string text = string.Empty;
        public SubmitEvent onEndEdit = new SubmitEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>One call that the scene wired: a method of the target, with a fixed argument or the event's own.</summary>
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;

        internal void Invoke(object[] dynamicArgs)
        {
            object[] args = argument != null ? new[] { argument } : dynamicArgs;
            if (!TryInvoke(target, methodName, args))
                Debug.LogError("No method " + methodName + " on " + target);
        }

        /// <summary>Calls the public method of that name whose parameters take the arguments.</summary>
        internal static bool TryInvoke(object target, string methodName, object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args));
            if (method == null)
                return false;
            PlayerLoop.Guard(() => method.Invoke(target, args));
            return true;
        }

        static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            return parameters.Length == args.Length
                && parameters.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(fits => fits);
        }
    }

    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>The scene's wiring: on Invoke, target.methodName(argument) runs, or with the event's argument when none is given.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        /// <summary>A copy whose wiring points at the clones of its targets; run-time listeners stay behind.</summary>
        internal UnityEventBase Clone(Dictionary<Object, Object> map)
        {
            var clone = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (PersistentCall call in persistentCalls)
            {
                clone.AddPersistentListener((Object)Object.CloneValue(call.target, map), call.methodName, call.argument);
            }
            return clone;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                call.Invoke(args);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction listener in listeners.ToArray())
            {
                PlayerLoop.Guard(() => listener());
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => InvokePersistent(new object[] { arg0 });
    }
}
