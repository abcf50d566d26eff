/*
 * Holds only a public Camera field set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

namespace cardinal.src.rewards {
    class PackOpenRewardDoinker : MonoBehaviour
    {
        public Camera rewardUICamera;

    }
}
