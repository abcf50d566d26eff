/*
 * Gives a scene object a match entity of its own, owned by one player, so that UI bound through
 * the required SubscriptionProvider can show a pile. Start runs as a coroutine: it makes a new
 * entity ID, waits for the match data to initialize, registers and introduces the entity with a
 * localized name attribute, then hands the entity to the provider.
 */
using UnityEngine;
using System.Collections;
using System;
using solnerex.core.match;
using hydra.attributes;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.account;
using solnerex.core.ids;

namespace cardinal.src.match
{
    [RequireComponent(typeof(SubscriptionProvider))]
    public class ClientSidePile : MonoBehaviour
    {
        /// <summary>
        /// Localization key used as the display name of the surge pile.
        /// </summary>
        public const string SURGENAME = "clientSidePile.surgeStart";

        [SerializeField]
        Owner owner;
        [SerializeField]
        PileName pileName;

        /// <summary>
        /// Generated fresh in Start from a new Guid, so each instance registers a distinct entity.
        /// </summary>
        EntityID fauxEntityID;
        EntityComponent fauxEntity;

        enum Owner : int
        {
            NONE,
            Player1,
            Player2,
        }

        enum PileName
        {
            Surge,
        }

        IEnumerator Start()
        {
            fauxEntityID = new EntityID(Guid.NewGuid());
            var match = HydraMatchData.Find();

            // Polls once per frame, because the player account and entity IDs read below exist
            // only after the match has initialized.
            while (!match.Initialized)
            {
                yield return null;
            }

            // Only Player2 selects the second player; NONE and Player1 both resolve to player 1's
            // account and entity.
            bool isPlayer2 = owner == Owner.Player2;
            AccountID ownerAccountID = isPlayer2 ? match.Player2AccountID : match.Player1AccountID;
            EntityID ownerEntityID = isPlayer2 ? match.Entities.Player2.Player.EntityID : match.Entities.Player1.Player.EntityID;
            LocalizableText name = getName();
            MutableAttribute<LocalizableText> nameAttribute = HydraAttributes.Name.Factory(name);
            MutableAttributes attributes = new MutableAttributes();
            attributes.SetAttribute(nameAttribute);

            // Add comes before Introduce, and the entity is read back from All only after both
            // calls, so the provider receives the registered instance.
            match.Entities.Add(fauxEntityID, ownerAccountID, ownerEntityID);
            match.Entities.Introduce(fauxEntityID, "com.sylevia.game.core.PlayArea", attributes);

            fauxEntity = match.Entities.All[fauxEntityID];

            SubscriptionProvider provider = GetComponent<SubscriptionProvider>();
            provider.Data = fauxEntity;
        }

        /// <summary>
        /// Maps the serialized pile to its localizable name; a pile value with no case leaves name
        /// null and throws instead of returning null.
        /// </summary>
        LocalizableText getName()
        {
            LocalizableText name = null;

            switch(pileName)
            {
                case PileName.Surge:
                    name = new LocalizableText(SURGENAME);
                    break;
            }

            if(name == null)
            {
                throw new NullReferenceException("Could not find pile name:" + pileName);
            }

            return name;
        }
    }
}
