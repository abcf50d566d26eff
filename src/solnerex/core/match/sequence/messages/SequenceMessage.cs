/*
 * Wire messages for grouping game messages into sequences. SequenceMessage wraps one game message
 * with the ID of the sequence it belongs to. StartSequence opens a sequence with a name and
 * attributes, and StopSequence closes it. SequenceParser consumes these to rebuild nested
 * sequences.
 */
using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

using core.data.JSON;
using solnerex.core.attributes;

namespace solnerex.core.match.sequence.messages
{
    [SolnerexJsonMessage(false)]
    public class SequenceMessage : NetworkMessageEvent, IGameMessage
    {
        [JsonName("sequenceID")]
        public SequenceID SequenceID;

        [JsonName("msg")]
        public IGameMessage Msg;

        public SequenceMessage(SequenceID sequenceID, IGameMessage message)
        {
            this.SequenceID = sequenceID;
            this.Msg = message;
        }

        /// <summary>
        /// Taken from the wrapped message, so Msg must be set before this is read.
        /// </summary>
        public GameID GameID
        {
            get
            { 
                return this.Msg.GameID; 
            }
        }

        public override string ToString()
        {
            return string.Format("Sequence {0}: {1}", this.SequenceID, this.Msg.ToString());
        }
    }

    [SolnerexJsonMessage(false)]
    public class StartSequence : GameMessage
    {
        [JsonName("sequenceID")]
        public SequenceID SequenceID;

        [JsonName("name")]
        public string Name;

        [JsonName("attributes")]
        public ReadOnlyAttributes Attributes;
    }

    [SolnerexJsonMessage(false)]
    public class StopSequence : GameMessage
    {
        [JsonName("sequenceID")]
        public SequenceID SequenceID;

        [JsonName("name")]
        public string Name;
    }
}
