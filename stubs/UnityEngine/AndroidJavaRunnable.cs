// Stand-in for the game engine's AndroidJavaRunnable: a delegate that Java runs as a Runnable.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();
}
