/*
 * Sequence that reveals a hidden entity introduced in its command list. While it runs, it is
 * registered as a render requester on layer 3. The constructor takes the first
 * EntityIntroducedCommand, which is required, and the first IsPresentingClone attribute change.
 * With no clone change, the intro runs in parallel with an unskippable centered trap present, and
 * the entity switches to Detailed mode. With a clone change, that change runs and is then followed
 * by creating a presented clone from the intro's attributes. UpdateCards applies the current mode
 * on each render update.
 */
using cardinal.renderer.configData;
using hydra.attributes;
using cardinal.src.match.commands.misc;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.effects;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections;
using System.Collections.Generic;

namespace hydra.match.commands.sequences
{
    public class RevealSecretEntitySequence : CardinalSequence, IRenderRequester
    {
        private EntityComponent secretEntity;
        /// <summary>
        /// First EntityIntroducedCommand in the list; the constructor throws without one.
        /// </summary>
        private readonly EntityIntroducedCommand intro;
        /// <summary>
        /// First IsPresentingClone attribute change, or null; its presence picks the clone path
        /// over the direct present.
        /// </summary>
        private readonly AttributeModifiedCommand presentCloneMod;

        [SequenceCommandConstructor("RevealSecretEntity")]
        public RevealSecretEntitySequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence)
        {
            foreach (Command command in sequence)
            {
                if (intro == null) intro = command as EntityIntroducedCommand;
                if (presentCloneMod == null)
                {
                    var modCommand = command as AttributeModifiedCommand;
                    if (modCommand != null && modCommand.Attribute.Name == HydraAttributes.IsPresentingClone.Key)
                    {
                        presentCloneMod = modCommand;
                    }
                }
            }
            if (intro == null) throw new System.Exception("No intro found in RevealSecretEntity");
        }

        protected override IEnumerator executeSequence()
        {
            RendererManager manager = Finder.FindOrThrow<RendererManager>();
            // Registered before the loop and unregistered after the last command, so UpdateCards
            // applies for the whole reveal.
            manager.Register(this);
            HydraMatchData match = HydraMatchData.Find();
            secretEntity = match.Entities.All[intro.EntityID];
            for (var i = 0; i < sequence.Count; i++)
            {
                var command = sequence[i];
                if (presentCloneMod == null && command == intro)
                {
                    // From here on, UpdateCards writes Detailed instead of Support.
                    secretEntityMode = ModeData.DisplayMode.Detailed;
                    command = new ExecuteParallel(command, new StartPresentCommand(secretEntity, match.PresentCenter) {ShowStinger = StartPresentCommand.Stinger.Trap, CanSkip = false});
                }

                if (command == presentCloneMod)
                {
                    // The attribute change runs first, then the clone is created from the intro's
                    // attributes.
                    command = new ExecuteSerial(command, new CreatePresentedClone(secretEntity, intro.Attributes, true));
                }

                while (command.MoveNext()) yield return command.Current;
            }
            manager.Unregister(this);
        }

        /// <summary>
        /// Starts as Support and stays so on the clone path; only the direct-present path switches
        /// it to Detailed.
        /// </summary>
        private cardinal.renderer.configData.ModeData.DisplayMode secretEntityMode = cardinal.renderer.configData.ModeData.DisplayMode.Support;
        public int Layer
        {
            get
            {
                return 3;
            }
        }

        public void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            // Indexes directly, so secretEntity must be a key in cards.
            cards[secretEntity].GetOne<ModeData>().Mode = secretEntityMode;
        }
    }
}
