using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.src.match;
using hydra.src.match.actions;
using UnityEngine;
using Zone = hydra.src.match.Zone;

namespace cardinal.src.match.sequences.commands
{
    /// <summary>
    /// Has no members; attaching it to an object adds no behaviour.
    /// </summary>
    class ShakeCameraOnEnter : MonoBehaviour
    {
        
    }
}
