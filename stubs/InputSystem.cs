// Stand-in for Unity's Input System (UnityEngine.InputSystem): actions, and the keyboard as a device the host presses.
using System;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class InputAction
    {
        readonly InputActionType type;
        object value;

        public InputAction(string name, InputActionType type)
        {
            this.name = name;
            this.type = type;
        }

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> performed;
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public T ReadValue<T>() where T : struct => enabled && value is T v ? v : default;

        public struct CallbackContext
        {
            public InputAction action;
        }

        internal void Receive(object newValue)
        {
            if (!enabled) return;
            value = newValue;
            if (type == InputActionType.Button && newValue is > 0f) performed?.Invoke(new CallbackContext { action = this });
        }
    }

    /// <summary>The keyboard device: the host sets the value of the action a key is bound to; a button pressed (1f) is performed.</summary>
    public static class Keyboard
    {
        public static void Set(InputAction action, object value) => action.Receive(value);
    }
}
