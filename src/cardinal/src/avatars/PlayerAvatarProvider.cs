/*
 * Keeps two lists of avatar archetypes that are rebuilt lazily. Each read of AllAvatars or
 * AvailableAvatars compares the archetypes' version with the last one seen and rebuilds only when
 * it has changed. The same list instances are returned every time, so callers that hold them see
 * later rebuilds.
 */
using System.Collections.Generic;
using hydra.attributes;
using hydra.enums;
using solnerex.core;
using solnerex.core.archetypes;
using UnityEngine;

namespace cardinal.src.avatars
{
    /// <summary>
    /// The avatar archetypes (card type Avatar) among the loaded archetypes; the available ones are
    /// those not hidden from the deckbuilder. Rebuilt whenever the archetypes change.
    /// </summary>
    public class PlayerAvatarProvider : MonoBehaviour
    {
        private readonly List<ArchetypeComponent> allAvatars = new List<ArchetypeComponent>();
        private readonly List<ArchetypeComponent> availableAvatars = new List<ArchetypeComponent>();
        /// <summary>
        /// Null until the first read, so the first read always builds.
        /// </summary>
        private ulong? version;

        public IList<ArchetypeComponent> AllAvatars
        {
            get { refresh(); return allAvatars; }
        }

        public IEnumerable<ArchetypeComponent> AvailableAvatars
        {
            get { refresh(); return availableAvatars; }
        }

        public static PlayerAvatarProvider Find()
        {
            return Finder.FindOrThrow<PlayerAvatarProvider>();
        }

        private void refresh()
        {
            Archetypes archetypes = Archetypes.Find();
            if (version == archetypes.Version)
                return;
            version = archetypes.Version;
            allAvatars.Clear();
            availableAvatars.Clear();
            foreach (ArchetypeComponent archetype in archetypes.All.Values)
            {
                HydraCardTypeData type;
                // Archetypes without card type data are skipped rather than counted as avatars.
                if (!archetype.TryGetOne(out type) || type.CardType != CardTypes.Avatar)
                    continue;
                allAvatars.Add(archetype);
                // An unset attribute counts as not hidden, so such an avatar is available.
                if (archetype.GetAttribute<bool?>(HydraAttributes.HydraHiddenFromDeckbuilder).Value != true)
                    availableAvatars.Add(archetype);
            }
        }
    }
}
