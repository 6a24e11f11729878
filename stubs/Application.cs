// Stand-in for the Unity engine: the player loop, typed input in, what the screen shows out.
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Application
    {
        private static bool quitting;

        public static void Quit() => quitting = true;

        // A line holds keys pressed together ("*N" at its end holds them N frames) or "click NAME".
        public static void Run(TextReader input)
        {
            SceneManager.LoadScene(0);
            Frame();
            Show();
            string line;
            while (!quitting && (line = input.ReadLine()) != null)
            {
                string[] parts = line.Split('*');
                string[] words = parts[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.FirstOrDefault() == "click")
                {
                    GameObject.scene.FirstOrDefault(o => o.name == words.ElementAtOrDefault(1) && o.activeInHierarchy)?.GetComponent<Button>()?.onClick.Invoke();
                }
                else
                {
                    foreach (string word in words)
                    {
                        if (Enum.TryParse(word, true, out KeyCode key)) Input.held.Add(key);
                    }
                    Input.down.UnionWith(Input.held);
                }
                for (int i = parts.Length > 1 ? int.Parse(parts[1]) : 1; i > 0 && !quitting; i--)
                {
                    Frame();
                    Input.down.Clear();
                }
                Input.held.Clear();
                if (!quitting) Show();
            }
        }

        private static void Frame()
        {
            if (SceneManager.pending != null) SceneManager.Load();
            // Every frame lasts a fixed 0.02 seconds times timeScale here, whereas Unity's
            // deltaTime follows the real frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = MonoBehaviour.All();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            InputAction.enabled.ToList().ForEach(action => action.Perform());
            // Behaviours here have no enabled flag, so each one on an active object gets Update;
            // Unity skips disabled behaviours.
            behaviours.Where(b => b.gameObject.activeInHierarchy).ToList().ForEach(b => b.Send("Update"));
            foreach (var invoke in MonoBehaviour.invokes.Where(i => i.time <= Time.time).ToList())
            {
                MonoBehaviour.invokes.Remove(invoke);
                invoke.behaviour.Send(invoke.method);
            }
        }

        private static void Show()
        {
            foreach (GameObject o in GameObject.scene.Where(o => o.activeInHierarchy))
            {
                if (o.GetComponent<Camera>() != null) Console.WriteLine(o.name);
                Animator animator = o.GetComponent<Animator>();
                if (animator != null) Console.WriteLine($"{o.name} at {o.transform.position} facing {o.transform.forward}" + string.Concat(animator.parameters.Where(p => p.Value).Select(p => " " + p.Key)));
                TMP_Text text = o.GetComponent<TMP_Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) Console.WriteLine($"{o.name}: {text.text.Replace("\n", " / ")}");
                Button button = o.GetComponent<Button>();
                if (button != null) Console.WriteLine($"[{o.name}] {button.image.sprite?.name}".TrimEnd());
            }
            Console.WriteLine();
        }
    }
}
