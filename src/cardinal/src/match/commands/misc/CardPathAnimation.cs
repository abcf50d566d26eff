/*
 * Empty class: it has only a parameterless constructor and no state.
 */
using UnityEngine;

namespace cardinal.src.match.commands.misc
{
    class CardPathAnimation
    {
        public CardPathAnimation() {
        }
    }
}
