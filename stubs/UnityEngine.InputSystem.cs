/*
 * Stand-in for Unity's Input System package (UnityEngine.InputSystem): input actions bound to
 * keyboard keys, alone or in a 2D-vector composite, and a keyboard that the host presses and
 * releases by key name (the last part of a binding path, such as space or leftArrow). An enabled
 * action raises performed when its value changes to non-zero and canceled when it returns to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputAction
    {
        public struct CallbackContext
        {
        }

        public struct CompositeSyntax
        {
            internal InputAction action;

            public CompositeSyntax With(string name, string binding)
            {
                action.bindings.Add((name.ToLowerInvariant(), Keyboard.Key(binding)));
                return this;
            }
        }

        readonly List<(string part, string key)> bindings = new List<(string, string)>();
        public bool enabled { get; private set; }
        Vector2 value;
        public event Action<CallbackContext> performed, canceled;

        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            if (binding != null) bindings.Add((null, Keyboard.Key(binding)));
        }

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax { action = this };

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            value = Read();
            Keyboard.actions.Add(this);
        }

        public void Disable()
        {
            enabled = false;
            value = default;
            Keyboard.actions.Remove(this);
        }

        public T ReadValue<T>() where T : struct => (T)(typeof(T) == typeof(Vector2) ? value : (object)value.x);

        float Part(string part) => bindings.Any(b => b.part == part && Keyboard.held.Contains(b.key)) ? 1 : 0;

        Vector2 Read() => bindings.Any(b => b.part == null)
            ? new Vector2(Part(null), 0)
            : new Vector2(Part("right") - Part("left"), Part("up") - Part("down"));

        internal void Refresh()
        {
            var now = Read();
            if (now.Equals(value)) return;
            value = now;
            (now.Equals(default(Vector2)) ? canceled : performed)?.Invoke(default);
        }
    }

    public class Keyboard
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly List<InputAction> actions = new List<InputAction>();

        internal static string Key(string path) => path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();

        public static void Press(string key) => Change(held.Add(key.ToLowerInvariant()));
        public static void Release(string key) => Change(held.Remove(key.ToLowerInvariant()));

        static void Change(bool changed)
        {
            if (changed) foreach (var action in actions.ToList()) action.Refresh();
        }
    }
}
