/*
 * Resigns the selected adventure. It goes ahead outright when forced; otherwise it first asks an
 * endorser, whose request can be denied. For Chaos when the chaos arena has turned invisible, it
 * shows an expiry error and goes to the main menu instead. In the normal case it plays a resign
 * voiceover, raises the click shield and sends the resign. It then waits for the adventure to
 * leave Playing and runs ClaimRewards. Resigned tells callers whether the resignation went ahead.
 */
using System.Collections;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.ui.commands;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using hydra.adventure.messages.outgoing;
using solnerex.core.data.providers;
using cardinal.src.products;
using cardinal.src.adventure;
using UnityEngine;

namespace cardinal.adventure.commands
{
    public class ResignAdventure : Command
    {
		private readonly bool forced;
		public bool Resigned { get; private set; }

        public ResignAdventure() : this(false) { }
        public ResignAdventure(bool forced)
        {
            this.forced = forced;
        }

        /// <summary>
        /// True only in Chaos mode when the chaos arena is invisible. Then endorsement is skipped
        /// and no resign message is sent.
        /// </summary>
        private static bool shouldBail(AdventureProvider provider)
        {
            return provider.SelectedMode == AdventureModes.Chaos &&
                   provider.SelectedMode != null &&
                   provider.ChaosAvailability.State == ChaosArenaAvailablility.States.Invisible;
        }

        protected override IEnumerator execute()
        {
            var provider = AdventureProvider.Find();
            if (forced)
            {
                Resigned = true;
            }
            else if(shouldBail(provider))
            {
                Resigned = true;
            }
            else
            {
                var endorser = Finder.FindOrThrow<ResignAdventureEndorser>();
                var request = new ResignAdventureRequest();
                yield return endorser.Endorse(request);
                // A denied request leaves Resigned false, and the command ends without doing
                // anything.
                Resigned = request.Denied ? false : true;
            }

            if (Resigned)
            {
                string voString = provider.SelectedMode == AdventureModes.Chaos && provider.SelectedMode != null ? "chaos_arena_end_resign" : "arena_end_resign";
                CommandUtil.Execute(new PlayVoiceover(voString));

                // The click shield is optional; if none is found this step is skipped.
                var shields = Finder.TryFind<SceneTransitionClickShield>();
                if (shields != null)
                {
                    shields.SetClickShieldStatus(true);
                }

                if(shouldBail(provider))
                {
                    Debug.Log("bailing resign");
                    yield return new ShowError("draftError.title", "matchmaking.error.ScheduledDraftExpired");
                    yield return CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, true, true));
                }
                else
                {
                    var sessionProvider = DataProvider.Get<SessionProvider>();
                    var adventure = provider.SelectedAdventure;
                    sessionProvider.Write(new ResignDraft(adventure.DraftEntryID));
                    // Waits for the server to move the adventure out of Playing. If the session
                    // drops, the wait ends and the command stops without claiming.
                    while (sessionProvider.Initialized && adventure.State == AdventureModel.States.Playing)
                    {
                        yield return null;
                    }

                    if (!sessionProvider.Initialized)
                    {
                        yield break;
                    }

                    Debug.Log("claiming from resign");
                    // Waits on the claim, which shows any rewards and returns to the adventure
                    // scene.
                    yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ClaimRewards(adventure, true).InterruptOnDisconnect());
                }
            }
        }
    }
}
