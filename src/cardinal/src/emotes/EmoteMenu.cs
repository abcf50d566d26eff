/*
 * Emote picker panel that waits for match data, sets interactability in update and rate-limits
 * sends with a sliding time window. Start polls each frame until the match is initialized, caches
 * the match, playmat, executor, observer state and guest state, then sets initialized, which
 * update and SendEmote both check. While disabled, observing or a guest, the menu is never
 * interactable; otherwise the playmat phase decides. SendEmote closes the menu, drops send times
 * older than the window, refuses when too many remain, and otherwise records the time and executes
 * a SendEmote command.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.account;
using solnerex.core.account;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using hydra.match;
using solnerex.core.data.providers;
using solnerex.core.session;
using solnerex.core.chat.messages.outgoing;
using Command = solnerex.core.commands.Command;

namespace cardinal.src.emotes
{
    [RequireComponent(typeof(CanvasGroup))]
    public class EmoteMenu : EmotePanel
    {
        /// <summary>
        /// Most sends accepted within the window; zero or less turns off the count check.
        /// </summary>
        [SerializeField] private int maxEmotesCount = 2;
        /// <summary>
        /// Window length in seconds; zero or less empties the history before each check, so no send
        /// is refused.
        /// </summary>
        [SerializeField] private float maxEmotesDuration = 10f;

        /// <summary>
        /// Time.time of each accepted send, oldest first, which lets expired entries be dropped
        /// from the front.
        /// </summary>
        private readonly Queue<float> emoteSendTimes = new Queue<float>();
        private HydraMatchData match;
        private HydraEntities entities;
        private CommandExecutor executor;
        private HydraPlaymatData playmatData;
        private ulong cachedPhaseVersion;

        private bool initialized;
        private bool observing;
        private bool isAnonymous;

        private IEnumerator Start()
        {
            match = HydraMatchData.Find();
            while (!match.Initialized)
            {
                yield return null;
            }
            entities = match.Entities;
            entities.Playmat.GetOne(out playmatData);
            executor = global::solnerex.core.Finder.FindOrThrow<CommandExecutor>();
            observing = match.ObserverModel.IsObserving;
            var account = AccountProvider.Find().Account;
            isAnonymous = account.GetOne<AccountGuestData>().IsGuest;

            initialized = true;
        }

        private bool disabled;

        public bool Enabled
        {
            set
            {
                // Passing false also closes the menu, and the disabled flag then keeps update
                // forcing it non-interactable.
                disabled = !value;
                interactable = value;
                if (!value)
                    ToggleOff();
            }
        }
        
        public void ToggleOff()
        {
            IsOpen = false;
        }
        protected override void update()
        {
            if (disabled || observing || isAnonymous)
                interactable = false;
            else if (initialized && playmatData.Version != cachedPhaseVersion)
            {
                cachedPhaseVersion = playmatData.Version;
                var phase = playmatData.Phase;
                // Emotes are blocked before the game has a phase and during StartGame. This is
                // checked here when the playmat version changes; on other frames the last branch
                // applies the same rule to the current phase.
                if (phase == null || phase == Phases.StartGame)
                    interactable = false;
                else
                    interactable = true;
            }
            else
            {
                interactable = initialized && playmatData.Phase != null
                               && playmatData.Phase != Phases.StartGame;
            }
        }

        public void SendEmote(Emotes emote)
        {
            IsOpen = false;
            if (!initialized)
            {
                Debug.LogError("EmoteMenu not initialized!");
                return;
            }

            if (maxEmotesDuration <= 0)
            {
                emoteSendTimes.Clear();
            }
            else
            {
                // Example with 2 sends per 10 s: sends at 1 and 4 fill the queue and a send at 9
                // is refused; at 11.5 the entry at 1 has expired (1 + 10 < 11.5), one remains and
                // the send passes.
                while (emoteSendTimes.Count > 0
                       && emoteSendTimes.Peek() + maxEmotesDuration < Time.time)
                {
                    emoteSendTimes.Dequeue();
                }
            }

            if (maxEmotesCount > 0 && emoteSendTimes.Count >= maxEmotesCount)
            {
                Debug.LogWarning("Spamming Emotes too quickly, ignoring emote.");
                return;
            }

            emoteSendTimes.Enqueue(Time.time);
            executor.Execute(new SendEmote(emote));
        }

    }
}
