/*
 * Unity component with no fields or methods, so attaching it adds no behavior.
 */
using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
    class ShakeCameraOnEnter : MonoBehaviour
    {
        
    }
}
