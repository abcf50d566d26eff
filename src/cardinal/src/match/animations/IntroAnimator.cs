/*
 * Drives the match-opening sequence: it spawns the intro animation, waits for it to stop blocking,
 * and later turns on extra objects and per-player avatar effects. Awake spawns every post-intro
 * object inactive. PlayIntro starts a coroutine that sets Complete once the intro is done.
 * PostIntroInstantiators activates post-intro objects and can play the avatar effects. Finish
 * starts the playmat audio and destroys this object.
 */
using UnityEngine;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using hydra.match.effects;
using hydra.enums;

namespace cardinal.src.match.animations
{
    public class IntroAnimator : MonoBehaviour
    {
        [SerializeField] TriggeredInstantiator introInstantiator;
        [SerializeField] TriggeredInstantiator[] postIntroInstantiators;

        /// <summary>
        /// Defaults to SoloDraft, which is one of the types that skip the intro animation.
        /// </summary>
        MatchType matchType = MatchType.SoloDraft;
        public MatchType MatchType { get { return matchType; } set { matchType = value; } }

        /// <summary>
        /// Set only on the non-reconnect path, so after a reconnect it stays false.
        /// </summary>
        public bool Complete { get; private set; }

        void Awake()
        {
            for (int i = 0; i < postIntroInstantiators.Length; i++)
            {
                postIntroInstantiators[i].Instantiate().SetActive(false);
            }
        }

        public IEnumerator StartIntro()
        {
            yield break;
        }

        public void PlayIntro(bool isReconnect)
        {
            StartCoroutine(playIntro(isReconnect));
        }

        IEnumerator playIntro(bool isReconnect)
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            // On reconnect nothing is spawned and the coroutine ends at once.
            if (!isReconnect)
            {
                var introInstance = introInstantiator.Instantiate<ScrollIntro>();
                Animator animator = introInstance.GetComponent<Animator>();

                // Draft, story and gauntlet matches set SkipIntro to true; any other match type
                // plays the full intro.
                animator.SetBool("SkipIntro", (matchType == MatchType.SoloDraft || matchType == MatchType.PvPDraft || matchType == MatchType.Story || matchType == MatchType.Gauntlet));
                animator.SetTrigger("Begin");

                // Polls once per frame until the intro reports it no longer blocks; only then is
                // Complete set and the intro queued to be destroyed once its effect finishes.
                while (!introInstance.DoneBlocking)
                {
                    yield return null;
                }
                Complete = true;

                executor.Execute(new DestroyEffectOnComplete(introInstance));
            }
        }

        public void PostIntroInstantiators(bool doCreate)
        {
            for (int i = 0; i < postIntroInstantiators.Length; i++)
            {
                postIntroInstantiators[i].Instantiate().SetActive(true);
            }

            // When doCreate is set, the same avatar effect config plays once on each player's
            // avatar, each on its own new GameObject, and both objects are queued for destruction
            // after they complete.
            if (doCreate) 
            {
                HydraMatchData match = HydraMatchData.Find();
                var config = MatchEffects.GetConfig("AvatarCreateEffect");
                MatchEffectsArea player = new GameObject("AvatarCreateEffect").AddComponent<MatchEffectsArea>();
                player.Init(config, match.Entities.Player1.Player);
                player.Play(null);

                MatchEffectsArea opponent = new GameObject("AvatarCreateEffect").AddComponent<MatchEffectsArea>();
                opponent.Init(config, match.Entities.Player2.Player);
                opponent.Play(null);

                Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(player));
                Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(opponent));
            }
        }

        public void Finish()
        {
            Finder.FindOrThrow<PlaymatBackgroundAudio>().Play();
            GameObject.Destroy(gameObject);
        }
    }
}
