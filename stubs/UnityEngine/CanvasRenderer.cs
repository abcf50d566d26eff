// Stand-in for the game engine's CanvasRenderer: draws nothing; keeps its alpha.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public float GetAlpha()
        {
            return alpha;
        }
    }
}
