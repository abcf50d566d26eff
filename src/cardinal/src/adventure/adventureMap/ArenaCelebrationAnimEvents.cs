/*
 * Animation-event target that sets the FadeInFinished flag on the victory tokens when the fade-in
 * animation ends.
 */
using UnityEngine;

namespace cardinal.src.adventure.adventureMap
{
    public class ArenaCelebrationAnimEvents : MonoBehaviour
    {
        [SerializeField] private ConfigureArenaMapVictoryTokens tokens;

        public void FadeInFinished()
        {
            tokens.FadeInFinished = true;
        }
    }
}
