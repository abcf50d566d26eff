// Stand-in for the game engine's Time: advanced by the frame loop (PlayerLoop) one frame at a
// time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float realtimeSinceStartup { get { return unscaledTime; } }

        public static float timeSinceLevelLoad { get { return time - PlayerLoop.LevelLoadTime; } }

        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }

        public static float unscaledDeltaTime { get; set; } = 1f / 60f;

        public static float smoothDeltaTime { get { return deltaTime; } }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }
}
