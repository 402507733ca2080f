// Stand-in for Unity's Input System package (UnityEngine.InputSystem), written from its callers
// in src/ (not from the package's source). The host side presses controls by binding path.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    public class InputAction
    {
        internal static readonly List<InputAction> Enabled = new List<InputAction>();

        internal readonly string binding;

        /// <summary>
        /// This stub keeps only the binding; Unity's InputAction also stores the name and type
        /// passed here.
        /// </summary>
        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            this.binding = binding;
        }

        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!Enabled.Contains(this))
            {
                Enabled.Add(this);
            }
        }

        public void Disable()
        {
            Enabled.Remove(this);
        }

        internal void Perform()
        {
            performed?.Invoke(new CallbackContext());
        }

        public struct CallbackContext
        {
        }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        public static void Press(string bindingPath)
        {
            foreach (InputSystem.InputAction action in InputSystem.InputAction.Enabled.ToArray())
            {
                if (action.binding == bindingPath)
                {
                    action.Perform();
                }
            }
        }

        internal static void ResetInput()
        {
            InputSystem.InputAction.Enabled.Clear();
        }
    }
}
