/*
 * Plays automatic emotes for both players. It can play a hello greeting from player one and then
 * from player two after a delay, and it builds concede emote commands. Each feature is switched by
 * a serialized flag, and each player's EmoteData comes from its own subscription provider.
 */
using System.Collections;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.emotes {
    class AutoEmoteController : MonoBehaviour {
        [SerializeField]private SubscriptionProvider p1EmoteDataProvider;
        [SerializeField]private SubscriptionProvider p2EmoteDataProvider;

        [SerializeField]private bool greetingsEnabled;
        /// <summary>
        /// Passed to the DelayCommand placed between the two greetings.
        /// </summary>
        [SerializeField]private float delayBetweenGreetings = 1.5f;

        [SerializeField]private bool concedeEnabled = true;


        public void PlayGreetings() {
            // Runs as a coroutine on this MonoBehaviour, so deactivating or destroying its object
            // stops it.
            StartCoroutine(playGreetings());
        }
        private IEnumerator playGreetings() {
            // When greetings are off, the coroutine ends at once and no emote is queued.
            if (greetingsEnabled) {
                EmoteData p1Data = p1EmoteDataProvider.Data.GetOne<EmoteData>();
                EmoteData p2Data = p2EmoteDataProvider.Data.GetOne<EmoteData>();

                PlayLocalEmote p1Emote = new PlayLocalEmote(p1Data, Emotes.Hello);
                PlayLocalEmote p2Emote = new PlayLocalEmote(p2Data, Emotes.Hello);


                // The chain runs in this order: player one's hello, the delay, then player two's
                // hello.
                yield return CommandUtil.Execute(p1Emote.Then(new DelayCommand(delayBetweenGreetings)).Then(p2Emote));
            }
        }

        /// <summary>
        /// Returns a Noop when concede emotes are off, so callers can always execute the result.
        /// </summary>
        public Command ConcedeEmoteCommand(bool isPlayerOne) {
            if (concedeEnabled) {
                SubscriptionProvider emoteProvider = isPlayerOne ? p1EmoteDataProvider : p2EmoteDataProvider;
                return new PlayLocalEmote(emoteProvider.Data.GetOne<EmoteData>(), Emotes.Concede);
            }
            return new Noop();
        }
    }
}
