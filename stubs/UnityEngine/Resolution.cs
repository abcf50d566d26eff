// Stand-in for the game engine's Resolution: one display mode, its size and refresh rate.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;

        public int height;

        public int refreshRate;
    }
}
