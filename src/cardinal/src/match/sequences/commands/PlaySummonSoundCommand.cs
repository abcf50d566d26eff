/*
 * Plays a summoned card's summon sound through the playmat 3D sound player. It passes up each
 * value the sound coroutine yields, so the command lasts until playback finishes. Cards without a
 * sound pack play nothing.
 */
using System.Collections;
using cardinal.src.assetBundles;
using cardinal.src.audio;
using solnerex.core;
using solnerex.core.match;
using hydra.enums;

namespace cardinal.src.match.sequences.commands
{
    public class PlaySummonSoundCommand : solnerex.core.commands.Command
    {
        private readonly EntityComponent summonedCard;
        private readonly string defaultSound;

        public PlaySummonSoundCommand (EntityComponent summonedCard, string defaultSound = null)
        {
            this.summonedCard = summonedCard;
            this.defaultSound = defaultSound;
        }

        protected override IEnumerator execute ()
        {
            HydraPlaymatData playmatData = null;
            // GetOne fills playmatData through its out parameter. It is read below only for cards
            // that have a sound pack.
            Finder.FindOrThrow<HydraMatchData>().Entities.Playmat.GetOne(out playmatData);

            HydraCardSoundPack cardSounds;
            if (summonedCard.TryGetOne(out cardSounds)) {
                // The sound is skipped only in the StartGame phase. A card summoned in any other
                // phase plays its sound, while one placed during StartGame is silent.
                if (playmatData.Phase != Phases.StartGame || playmatData.Phase == null)
                {
                    var playSummonSound = cardSounds.PlaySummonSound (Finder.FindOrThrow<Playmat3DSoundPlayer>(), summonedCard, defaultSound);

                    while (playSummonSound.MoveNext())
                    {
                        yield return playSummonSound.Current;
                    }
                }
            }
        }
    }
}
