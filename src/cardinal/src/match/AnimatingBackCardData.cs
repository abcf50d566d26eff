/*
 * Records which card is animating back, the transform it started from, and the Time.time at which
 * this record was constructed.
 */
using UnityEngine;
using solnerex.core.match;

namespace cardinal.src.match {
    public struct AnimatingBackCardData {
        public EntityComponent Card;
        public float StartTime;
        public GlobalTransform InitialTransform;
        
        public AnimatingBackCardData (EntityComponent card, GlobalTransform initialTransform) {
            Card = card;
            InitialTransform = initialTransform;
            StartTime = Time.time;
        }
    }
}
