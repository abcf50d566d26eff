/*
 * Extension methods that build composite actions fluently. They attach costs, event triggers,
 * message sending, sequencing and target pickers around an action, so that rules read as chained
 * calls such as action.WithCost(cost).When(evt).
 */
using System;
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions;
using solnerex.core.match.messages.outgoing;

namespace offlinePlay.offlineActions
{
    public static partial class OfflineActionDecorators
    {
        public static OfflineAction WithCost(this OfflineAction action, CostAction cost)
        {
            return new CostedAction(action, cost);
        }

        public static OfflineAction Fire(this OfflineEvent evt)
        {
            return new FireOfflineEvent(evt);
        }

        public static OfflineAction When(this OfflineAction action, OfflineEvent evt)
        {
            return new OfflineWhenAction(evt, action);
        }

        public static OfflineAction Until(this OfflineAction action, OfflineEvent evt)
        {
            return new OfflineUntilAction(evt, action);
        }

        /// <summary>
        /// The remove step and the chain need each other, so remove is created first and is handed
        /// the chain only once the chain exists. The event trigger wraps that same chain, so the
        /// chain runs the action and then the remove that points back at it.
        /// </summary>
        public static OfflineAction WhenOnce(this OfflineAction action, OfflineEvent evt)
        {
            var remove = new OfflineRemoveAction();
            var composed = new ChainedAction(action, remove);
            remove.action = composed;
            return composed.When(evt);
        }

        public static OfflineAction Send(this NetworkMessageEvent message)
        {
            // Passes a null player and sets no context, unlike SendTo.
            return new OfflineMessageAction(message, null);
        }

        public static OfflineAction SendTo(this NetworkMessageEvent message, OfflinePlayerEntity player = null)
        {
            // The player, which defaults to null, is also set as the action's context through
            // WithContext.
            return new OfflineMessageAction(message, player).WithContext(player);
        }

        public static OfflineAction AsAction(this IEnumerable<OfflineAction> enumerable)
        {
            if (enumerable == null)
            {
                throw new ArgumentNullException("Trying to cast null to OfflineAction");
            }
            // An argument that is already an OfflineAction is returned as is, so it is not nested
            // in a needless ChainedAction.
            var action = enumerable as OfflineAction;
            if (action != null)
            {
                return action;
            }
            return new ChainedAction(enumerable);
        }

        public static OfflineAction AsSequence(this IEnumerable<OfflineAction> enumerable, string sequenceName)
        {
            return new SequenceAction(sequenceName, enumerable);
        }

        public static OfflineAction Play(this EffectMessage effect)
        {
            return (new EffectPlayed() { EffectMessage = effect }).Send();
        }

        public static OfflineAction Targeting<T>(this OfflineAction action, OfflineTargetPicker<T> picker)
        {
            // Delegates to the picker, which produces the resulting action wrapped around the
            // given one.
            return picker.PickingFor(action);
        }

        public static OfflineAction Targeting(this OfflineAction action, params OfflineEntity[] targets)
        {
            // Fixed entities become a static picker; with no arguments, the picker gets an empty
            // target array.
            return new StaticTargetPicker<OfflineEntity>(targets).PickingFor(action);
        }
    }

}
