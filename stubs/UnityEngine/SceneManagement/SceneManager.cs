// Stand-in for the game engine's SceneManager. Loading a scene gives an empty scene. As in the
// engine, a load happens on a later frame, not inside the call: then a Single load destroys the
// objects not kept by DontDestroyOnLoad (PlayerLoop.UnloadScene) and makes the named scene the
// active one, sceneLoaded is raised and the load's AsyncOperation is done.
using System.Collections;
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
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation { isDone = false };
            PlayerLoop.Start(new Coroutine(null, load(sceneName, mode, operation)));
            return operation;
        }

        private static IEnumerator load(string sceneName, LoadSceneMode mode, AsyncOperation operation)
        {
            yield return null;
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                PlayerLoop.UnloadScene();
                activeScene = scene;
            }
            operation.isDone = true;
            if (sceneLoaded != null)
                sceneLoaded(scene, mode);
        }
    }
}
