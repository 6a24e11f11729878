// Stand-in for the Unity engine: scenes, composed in code by the start.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The scenes in the build, by build index: each composes its objects.
        public static readonly List<Action> scenesInBuild = new();
        internal static int? pending;
        private static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void Load()
        {
            foreach (GameObject o in GameObject.scene)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            GameObject.scene.Clear();
            MonoBehaviour.invokes.Clear();
            InputSystem.InputAction.enabled.Clear();
            active = pending.Value;
            pending = null;
            scenesInBuild[active]();
            // Awake comes after the whole scene is composed, unlike Unity's AddComponent.
            MonoBehaviour.All().ForEach(b => b.Send("Awake"));
        }
    }
}
