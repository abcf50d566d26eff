/*
 * Runs an inner command while a set of cards is parented to a pooled Kabbage object and has its
 * visibility changed, then puts each card's visibility back. execute first drains the pool's
 * dequeue enumerator to obtain the Kabbage. It then reparents each card and saves its visibility,
 * and optionally sets up cheat render stages. After yielding the inner command, it restores the
 * saved visibilities and drains the enqueue enumerator that returns the Kabbage to the same pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.prefabs;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match.commands;
using solnerex.core.match.data;
using solnerex.core.rendererManagement.configData;

namespace cardinal.src.match.animations.commands {
    public class KabbageWrapCommand : Command
    {

        private readonly Command innerCommand;
        private readonly KabbageContext context;
        private readonly IList<DataComposition> cards;

        public KabbageWrapCommand(Command innerCommand, KabbageContext context, IEnumerable<DataComposition> cards) {
            this.innerCommand = innerCommand;
            this.context = context;
            this.cards = new List<DataComposition>(cards);

            // At least one card is required; an empty sequence makes construction throw
            // InvalidOperationException.
            if (this.cards.Count == 0) {
                throw new InvalidOperationException("No cards!");
            }
        }

        /// <summary>
        /// Maps each IDataComposition to its Composition and hands the sequence to the list-based
        /// constructor.
        /// </summary>
        public KabbageWrapCommand(Command innerCommand, KabbageContext context, params IDataComposition[] cards) : this(innerCommand, context, cards.Select(card => card.Composition))
        {
        }

        protected override IEnumerator execute () {
            Kabbage kabbage = null;
            // The pool is chosen by the context's flavour; the callback assigns kabbage, which is
            // only relied on after this enumerator is fully drained below.
            IEnumerator enumerator = ObjectPoolAccessor.FindOrThrow()[context.Flavor].Dequeue<Kabbage>((obj) => {
                kabbage = obj;
            });
            while (enumerator.MoveNext()) {
                yield return enumerator.Current;
            }
            using (enumerator as IDisposable) {

                // Visibility is saved per card before it is changed, so the loop after the inner
                // command can restore each card's own value; a card listed twice would make Add
                // throw on the duplicate key.
                IDictionary<DataComposition, VisibilityConfiguration> originalVisibility = new Dictionary<DataComposition, VisibilityConfiguration>(cards.Count);
                foreach (var card in cards) {
                    card.WorldTransform.ParentTransform = kabbage.CardLocation;
                    originalVisibility.Add(card, card.Visibility);
                    card.Visibility = new VisibilityConfiguration(card.Visibility).Set(ApplicationModifier.None, false);
                }
                if (context.RenderCheats) {
                    var anim = kabbage.GetComponentInChildren<RenderAnimator>();
                    anim.BaseStage = "BackOfCard";
                    anim.AddStage("Rest", "ShowCheatCard");
                    anim.Reset();
                }

                // The inner command runs while the cards sit at the Kabbage's card location with
                // their altered visibility.
                yield return innerCommand;

                foreach (var card in cards) {
                    card.Visibility = originalVisibility[card];
                }
                // The Kabbage is returned to the pool of the same flavour it came from, and this
                // command ends only after that enumerator finishes.
                IEnumerator returnEnumerator = ObjectPoolAccessor.FindOrThrow()[context.Flavor].Enqueue(kabbage);
                while (returnEnumerator.MoveNext()) {
                    yield return returnEnumerator.Current;
                }
            }
        }
    }
}
