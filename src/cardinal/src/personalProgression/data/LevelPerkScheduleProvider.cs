/*
 * Flattens every level-perk schedule in the server's reply into one map from perk card to its
 * entry, so a lookup does not need to know which schedule the card came from. Request subscribes
 * and then writes the ask. The first reply fills the map, and Initialized turns true only after
 * that.
 */
using System.Collections.Generic;
using cardinal.src.cardProgression.messages.incoming;
using cardinal.src.cardProgression.messages.outgoing;
using solnerex.core.archetypes;
using solnerex.core.data.async;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.personalProgression.data
{
    /// <summary>
    /// Scene access to the level-perk schedules, asked of the server once on Request. A card in no
    /// schedule has no entry (null).
    /// </summary>
    public class LevelPerkScheduleProvider : MonoBehaviour, IAsyncData
    {
        private readonly Dictionary<ArchetypeID, LevelPerkScheduleID> byArchetype = new Dictionary<ArchetypeID, LevelPerkScheduleID>();

        public bool Initialized { get; private set; }

        public void Request()
        {
            var session = SessionProvider.Find();
            // Subscribing before the write means a reply cannot arrive before anything is
            // listening for it.
            session.AddListener<AllLevelPerkSchedules>(onSchedules);
            session.Write(new GetAllLevelPerkSchedules());
        }

        private void onSchedules(AllLevelPerkSchedules message)
        {
            // The listener removes itself, so each Request handles a single reply.
            SessionProvider.Find().RemoveListener<AllLevelPerkSchedules>(onSchedules);
            byArchetype.Clear();
            foreach (var schedule in message.Schedules)
            {
                foreach (var perk in schedule.Perks)
                {
                    // Assigning by index means a card listed in two schedules keeps the entry met
                    // last, where Add would throw.
                    byArchetype[perk.ArchetypeID] = perk;
                }
            }
            Initialized = true;
        }

        public LevelPerkScheduleID GetLevelPerkScheduleID(ArchetypeID id)
        {
            LevelPerkScheduleID result;
            byArchetype.TryGetValue(id, out result);
            return result;
        }
    }
}
