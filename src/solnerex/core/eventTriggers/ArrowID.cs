/*
 * Typed identifier for arrows, built from a string or a Guid and passed unchanged to TypedID.
 */
using solnerex.core.ids;
using UnityEngine;

namespace solnerex.core.eventTriggers
{
    public class ArrowID : TypedID<ArrowID>
    {
        public ArrowID(string id) : base(id)
        {
        }

        public ArrowID(System.Guid id) : base(id)
        {
        }
    }
}
