/*
 * Holds an inspector-assigned animation clip as a projectile's curve.
 */
using UnityEngine;

namespace cardinal.src.match.effects {
    public class ProjectileCurve : MonoBehaviour {
        public AnimationClip Curve;
    }
}
