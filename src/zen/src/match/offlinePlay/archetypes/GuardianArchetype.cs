/*
 * Describes the Guardian template: its constructor registers the card type attribute with the
 * Guardian value through the base archetype's Has call.
 */
using System;
using Object = cardinal.recordTypes.Object;
using zen.attributes;
using offlinePlay.offlineEntities;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlinePlay.offlineActions;

using zen.enums;

namespace zen.src.match.offlinePlay.archetypes
{
    public class GuardianArchetype : OfflineArchetype
    {
        public GuardianArchetype()
        {
            Has<CardTypes?> (LotusAttributes.CardType, CardTypes.Guardian);
        }
    }
}
