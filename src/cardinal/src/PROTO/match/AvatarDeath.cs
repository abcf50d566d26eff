/*
 * Builds an avatar's death sequence as a serial command. When the model changes, the component
 * registers itself with HydraMatchData. Play adds a concede emote and a 1.5-second delay when the
 * reason is "Resigned", then adds the death VFX configured for that reason, if there is one.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.match;
using cardinal.src.emotes;
using cardinal.src.prefabs;
using UnityEngine;

namespace cardinal.src.PROTO.match
{
    public class AvatarDeath : Subscriber<EntityComponent>
    {
        [SerializeField] private AvatarEffects avatarEffects;
        [SerializeField] private TriggeredInstantiator avatarObjectCreator;


        protected override void modelChanged()
        {
            HydraMatchData.Find().Register(this);
        }


        public Command Play(string lossReason)
        {
            List<IEnumerator> commands = new List<IEnumerator>();

            if (lossReason == "Resigned")
            {
                // Decides which side concedes by comparing player one's account ID with the player
                // who owns this avatar's entity.
                bool playerOneResigned = Finder.FindOrThrow<HydraMatchData>().Player1AccountID == model.OwningPlayerID;
                commands.Add(Finder.FindOrThrow<AutoEmoteController>().ConcedeEmoteCommand(playerOneResigned));
                commands.Add(new DelayCommand(1.5f));
            }

            NamedPrefab prefab = avatarEffects.GetDeathEffect(new StringStruct(lossReason));
            // If the reason has no configured effect, no VFX is added. For a reason other than
            // "Resigned", the serial command then has no steps.
            if (prefab != null)
            {
                commands.Add(new PlayAvatarDeathVFX(prefab, transform, avatarObjectCreator));
            }

            return new ExecuteSerial(commands);
        }
    }
}
