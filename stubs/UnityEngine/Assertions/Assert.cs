// Stand-in for the game engine's assertion helpers.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        /// <summary>A failed assertion is logged as an error, as the engine does by default.</summary>
        public static void IsTrue(bool condition)
        {
            if (!condition)
            {
                Debug.LogError("Assertion failed. Value was False\nExpected: True");
            }
        }
    }
}
