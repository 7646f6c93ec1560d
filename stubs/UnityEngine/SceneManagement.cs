// Stand-in for Unity's scene management (UnityEngine.SceneManagement). A load takes effect at the
// end of the current frame (at once outside a frame); the player loop builds the scene from its
// registration and then raises sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Player.RequestLoad(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Player.activeScene }; }
    }
}
