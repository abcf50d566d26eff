// Stand-in for the game engine's SceneManager. Loading a scene gives an empty scene: a Single load
// destroys the objects not kept by DontDestroyOnLoad (PlayerLoop.UnloadScene), makes the named
// scene the active one and raises sceneLoaded. Loads finish at once, async ones too.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Scene activeScene = new Scene("");

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>For PlayerLoop.Reset: the engine starts anew, with no one listening.</summary>
        internal static void ClearHandlers()
        {
            sceneLoaded = null;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                PlayerLoop.UnloadScene();
                activeScene = scene;
            }
            if (sceneLoaded != null)
                sceneLoaded(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }
    }
}
