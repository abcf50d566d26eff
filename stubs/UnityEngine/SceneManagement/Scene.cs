// Stand-in for the game engine's Scene handle. Scenes are not written here: a loaded scene is
// empty and known by its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }

        /// <summary>A scene the manager handed out is loaded: loads finish at once.</summary>
        public bool isLoaded
        {
            get { return name != null; }
        }

        public bool IsValid()
        {
            return name != null;
        }

        /// <summary>Scenes are not written, so a loaded scene holds no objects of its own.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return new GameObject[0];
        }
    }
}
