// Stand-in for the game engine's legacy Animation component: keeps its clip, the states asked for
// by name and which clip was played; animates nothing. It counts as playing from Play until Stop,
// or until the played clip's length has passed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playingName;
        private float startTime;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (playingName == null)
                    return false;
                float length = clip != null && clip.name == playingName ? clip.length : 0f;
                return Time.time < startTime + length;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string name)
        {
            this[name].enabled = true;
            playingName = name;
            startTime = Time.time;
            return true;
        }

        public void Sample()
        {
        }

        public void Stop()
        {
            playingName = null;
        }
    }
}
