// Stand-in for the game engine's AnimatorStateInfo: with nothing animated, every state asked for
// is the current one and has played through.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public bool IsName(string name)
        {
            return true;
        }

        public float normalizedTime
        {
            get { return float.PositiveInfinity; }
        }

        // Nothing is animated: a state takes no time.
        public float length
        {
            get { return 0f; }
        }
    }
}
