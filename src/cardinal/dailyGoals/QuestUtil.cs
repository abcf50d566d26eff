/*
 * Reports whether the bit with value 2 is set in the stored demo-mode preference.
 */
using cardinal.src.demo;
using cardinal.preferences;

namespace cardinal.dailyGoals
{
    public static class QuestUtil
    {
        public static bool SkipPresentation()
        {
            return (2 & (int)Prefs.DemoMode.Get().Get()) != 0;
        }
    }
}
