/*
 * Keeps the AdventureProvider in step with server draft state. Initialize registers draft
 * listeners once, loads archetype data, asks the session for active drafts, and waits until the
 * provider is initialized or the session drops. Each incoming draft state is routed by its
 * sub-state to that mode's adventure model as picking, playing or rewards. Modes with no draft,
 * and drafts that end, are reset to the adventureless state. A disconnect clears the provider and
 * forgets the load command, so the next Initialize starts over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.adventure;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.draft;
using solnerex.core.draft.messages.incoming;
using solnerex.core.draft.messages.outgoing;
using solnerex.core.draft.serialization;
using solnerex.core.session;
using hydra.enums;
using UnityEngine;

namespace cardinal.adventure
{
    public class WargAdventureSource : WargSource
    {
        private readonly AdventureProvider model;
        private Command loadCommand;
        /// <summary>
        /// Keeps the three draft listeners from being added again when Initialize reloads after a
        /// disconnect.
        /// </summary>
        private bool listenersAdded;
        public readonly cardinal.src.adventure.ChaosArenaAvailablility ChaosAvailability;

        public WargAdventureSource(AdventureProvider model, SessionProvider sessionProvider) : base(sessionProvider)
        {
            this.model = model;
            // The disconnect listener is added at construction, apart from the ones Initialize
            // adds.
            this.sessionProvider.AddListener<SessionProvider.Disconnected>(handle);

            ChaosAvailability = new cardinal.src.adventure.ChaosArenaAvailablility(model.Chaos, sessionProvider);
        }

        private bool loading
        {
            // True only while a load command exists and has not finished. After a disconnect the
            // command is null, so this reads false.
            get { return loadCommand != null && !loadCommand.Completed; }
        }

        public override void Initialize()
        {
            // Repeated calls during a load, or after the provider is initialized, do nothing, so
            // loads never stack.
            if (!model.Initialized && !loading)
            {
                if (!listenersAdded)
                {
                    sessionProvider.AddListener<ActiveDrafts>(handle);
                    sessionProvider.AddListener<DraftStateUpdated>(handle);
                    sessionProvider.AddListener<DraftEnded>(handle);
                    listenersAdded = true;
                }

                ChaosAvailability.Initialize();

                loadCommand = new ExecuteEnumerator(load());
                CommandUtil.Execute(loadCommand);
            }
        }

        private IEnumerator load()
        {
            //This is improper.  We should rely solely on our dependency manager to do this.
            var loadArchetypes = new LoadAsyncData(
                Finder.FindOrThrow<Archetypes>());
            // Steps the archetype load by hand so its yields pass through this coroutine; the
            // conquest map model needs archetypes.
            while (loadArchetypes.MoveNext()) { yield return loadArchetypes.Current; }

            sessionProvider.Write(new GetActiveDrafts());
            // Ends when the provider reports initialized, or when the session stops being
            // initialized, so a dropped connection does not leave the load waiting forever.
            while (sessionProvider.Initialized && !model.Initialized)
            {
                yield return null;
            }
        }

        private void handle(DraftStateUpdated message)
        {
            AdventureModes? mode;
            // A single update touches only its own mode, so the resolved mode is not needed here.
            handleCoreState(message.InstanceID, message.State, out mode);
        }

        private void handle(ActiveDrafts message)
        {
            // The batch is treated as the full set of active drafts, so the provider is cleared
            // before the states are applied.
            model.Clear();
            var modesHandled = new HashSet<AdventureModes>();
            foreach (var kvp in message.States)
            {
                AdventureModes? mode;
                handleCoreState(kvp.Key, kvp.Value, out mode);
                if (mode.HasValue)
                {
                    modesHandled.Add(mode.Value);
                }
            }

            // Every mode with no state in the batch is reset. For example, a batch holding only a
            // Quest draft marks every other mode, including Conquest and Chaos, adventureless.
            var enumValues = EnumUtil.Values<AdventureModes>();
            for (int i = 0; i < enumValues.Length; ++i)
            {
                var mode = enumValues[i];
                if (!modesHandled.Contains(mode))
                {
                    model[mode].InitAdventureless();
                }
            }
        }

        private void handle(DraftEnded message)
        {
            AdventureModel adventure;
            // An ended draft whose id is not known is only logged.
            if (model.TryGet(message.InstanceID, out adventure))
            {
                adventure.InitAdventureless();
            }
            else
            {
                Debug.LogError("No draft exists for ID == " + message.InstanceID);
            }
        }

        private void handleCoreState(DraftEntryID id, DraftUserState coreState, out AdventureModes? mode)
        {
            // Only this state type is handled. Any other type logs an error and reports no mode,
            // so the batch handler resets that mode.
            var state = coreState as HydraAsyncUserDraftState;
            if (state != null)
            {
                handleState(id, state, out mode);
            }
            else
            {
                Debug.LogError("DraftUserState is not HydraAsynchronousUserDraftState");
                mode = null;
            }
        }

        private void handleState(DraftEntryID id, HydraAsyncUserDraftState state, out AdventureModes? mode)
        {
            // A state without mode info is skipped with a warning and reports no mode.
            mode = state.Mode;
            if (!mode.HasValue)
            {
                Debug.LogWarning("DraftState has no mode info.");
                return;
            }
            
            var adventure = model[mode.Value];
            // Each sub-state builds its own view model. All three also pass the draft collection
            // and the selected colour combo to the adventure.
            if (state.CurrentSubState is Picking)
            {
                var modeModel = new DraftPickingModel(state.Mode.Value, (Picking)state.CurrentSubState);
                adventure.InitPicking(
                    id,
                    modeModel,
                    new DraftCollectionInfo(state.Collection),
                    new AdventureDeckInfo(state.ModeInfo.ColorComboSelected));
            }
            else if (state.CurrentSubState is Playing)
            {
                var record = (Playing) state.CurrentSubState;
                var modeModel = new DraftPlayingModel(
                    state.Mode.Value,
                    state.ModeInfo,
                    record);
                adventure.InitPlaying(
                    id,
                    modeModel,
                    new DraftCollectionInfo(state.Collection),
                    record.Record,
                    new AdventureDeckInfo(state.ModeInfo.ColorComboSelected));
            }
            else if (state.CurrentSubState is ClaimingRewards)
            {
                var rewards = (ClaimingRewards)state.CurrentSubState;
                var modeModel = new AdventureRewardsModel(
                    state.Mode.Value,
                    rewards,
                    state.ModeInfo);
                adventure.InitRewards(
                    id,
                    modeModel,
                    rewards.Record,
                    new DraftCollectionInfo(state.Collection),
                    new AdventureDeckInfo(state.ModeInfo.ColorComboSelected));
            }
            else
            {
                Debug.LogError("Unexpected adventure state: " + state.CurrentSubState);
            }
        }

        private void handle(SessionProvider.Disconnected evt)
        {
            // Dropping the load command makes loading read false, so the next Initialize can
            // reload.
            model.Clear();
            loadCommand = null;
        }
    }
}
