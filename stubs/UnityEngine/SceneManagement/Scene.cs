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
    }
}
