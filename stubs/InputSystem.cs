// Stand-in for the Unity engine: the Input System's actions, on the keys held.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new();
        private readonly Dictionary<string, KeyCode> bindings = new();

        public struct CallbackContext
        {
        }

        public event Action<CallbackContext> performed;

        public InputAction(string name = null, string binding = null)
        {
            if (binding != null) With("", binding);
        }

        /// <summary>
        /// The composite name is ignored here; ReadValue always forms a Vector2 from the Up, Down,
        /// Left and Right parts.
        /// </summary>
        public InputAction AddCompositeBinding(string composite) => this;

        public InputAction With(string name, string binding)
        {
            bindings[name] = Enum.Parse<KeyCode>(binding.Substring(binding.IndexOf('/') + 1), true);
            return this;
        }

        public void Enable() => enabled.Add(this);

        public TValue ReadValue<TValue>() => (TValue)(object)new Vector2(Held("Right") - Held("Left"), Held("Up") - Held("Down"));

        private int Held(string part) => bindings.TryGetValue(part, out KeyCode key) && Input.held.Contains(key) ? 1 : 0;

        internal void Perform()
        {
            if (bindings.Values.Any(Input.down.Contains)) performed?.Invoke(default);
        }
    }
}
