/*
 * Typed identifier used as the key when ClientEventResponder installs or uninstalls a response;
 * both constructors forward to TypedID.
 */
using solnerex.core.ids;
using System;

namespace solnerex.core.eventTriggers
{
    public class ClientEventResponseID : TypedID<ClientEventResponseID>
    {
        public ClientEventResponseID(string id) : base(id)
        {
        }

        public ClientEventResponseID(Guid id) : base(id)
        {
        }
    }
}
