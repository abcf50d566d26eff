// Stand-in for the engine's SleepTimeout: the special values of Screen.sleepTimeout.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;

        public const int SystemSetting = -2;
    }
}
