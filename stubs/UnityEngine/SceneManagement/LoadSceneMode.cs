// Stand-in for the game engine's LoadSceneMode: Single replaces the open scene, Additive adds to it.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
