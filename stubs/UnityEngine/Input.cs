// A stand-in for Unity's Input System, not the package: actions that hold a value and fire
// performed only while enabled. Press, Hold and Release are the host's part: they stand for a device.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        object held;
        public string name { get; }
        bool enabled;
        public event Action<CallbackContext> performed;

        public InputAction(string name) { this.name = name; }

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;

        /// <summary>A disabled action reads its default value.</summary>
        public T ReadValue<T>() where T : struct => enabled && held is T value ? value : default;

        public void Press()
        {
            if (enabled) performed?.Invoke(new CallbackContext(this));
        }

        public void Hold(Vector2 value)
        {
            held = value;
            Press();
        }

        public void Release() => held = null;

        public struct CallbackContext
        {
            public InputAction action { get; }
            public CallbackContext(InputAction action) { this.action = action; }
        }
    }

    [Serializable]
    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();
        public string name { get; }
        public bool enabled { get; private set; }

        public InputActionMap(string name) { this.name = name; }

        public InputAction AddAction(string name)
        {
            var action = new InputAction(name);
            actions.Add(action);
            return action;
        }

        public InputAction FindAction(string name) => actions.Find(a => a.name == name);

        public void Enable()
        {
            enabled = true;
            actions.ForEach(a => a.Enable());
        }

        public void Disable()
        {
            enabled = false;
            actions.ForEach(a => a.Disable());
        }
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }
        public static InputActionReference Create(InputAction action) => new InputActionReference { action = action };
    }
}
