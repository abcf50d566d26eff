/*
 * Serial sequence registered as SerializedGameStateSequence; it adds nothing else to its base.
 */
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using System.Collections.Generic;

public class SerializedGameStateSequence : CardinalSerialSequence
{    
    [SequenceCommandConstructor("SerializedGameStateSequence")]
    public SerializedGameStateSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
    {}
}
