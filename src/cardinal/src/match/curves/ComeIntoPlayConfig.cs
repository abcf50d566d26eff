/*
 * Inspector-set data for a card's come-into-play animation: a curve clip, sound names, an optional
 * effect, and a delay before that effect, exposed through read-only getters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.curves {
    public class ComeIntoPlayConfig : MonoBehaviour {
        [SerializeField] private AnimationClip curve = null;
        [SerializeField] private List<string> sounds = new List<string>();
        [SerializeField] private MatchEffectConfig effect = null;
        [SerializeField] private float effectDelay = 0;

        private ReadOnlyCollection<string> unsafeSounds;
        
        public AnimationClip Curve { get { return curve; } }
        /// <summary>
        /// Builds the read-only wrapper once and caches it; a null serialized list is first
        /// replaced with an empty one, so the result is never null. The wrapper views the list
        /// rather than copying it.
        /// </summary>
        public ReadOnlyCollection<string> Sounds {
            get {
                if (unsafeSounds == null) {
                    if (sounds == null) {
                        sounds = new List<string>();
                    }
                    unsafeSounds = sounds.AsReadOnly();
                }
                return unsafeSounds;
            }
        }
        public MatchEffectConfig Effect { get { return effect; } }
        public float EffectDelay { get { return effectDelay; } }
    }
}
