// Stand-in for Unity's Input System (UnityEngine.InputSystem), not the real package: actions bound
// to one control path each, fired when the host sets that control.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private static readonly HashSet<InputAction> enabled = new HashSet<InputAction>();
        private readonly string binding;

        public InputAction(string binding) => this.binding = binding;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable() => enabled.Add(this);

        public void Disable() => enabled.Remove(this);

        // The host sets a stick to a Vector2 or a button to 1f or 0f; zero fires canceled.
        public static void SetControl(string path, object value)
        {
            bool released = value.Equals(Vector2.zero) || value.Equals(0f);
            foreach (InputAction action in enabled.Where(a => a.binding == path).ToArray())
            {
                Engine.Guard(() => (released ? action.canceled : action.performed)?.Invoke(new CallbackContext { value = value }));
            }
        }

        public struct CallbackContext
        {
            internal object value;

            public T ReadValue<T>() => (T)value;
        }
    }
}
