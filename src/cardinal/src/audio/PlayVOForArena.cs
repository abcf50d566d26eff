/*
 * At start, reads the current MatchModel and, only for solo or PvP draft matches, runs a
 * PlayVoiceover command for the configured audio id at this transform through the CommandExecutor.
 */
using solnerex.core;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.audio
{
    public class PlayVOForArena : MonoBehaviour
    {
        [SerializeField]
        private string audioToPlay = string.Empty;

        private PlayVoiceover VOToPlay;

        public void Start()
        {
            var matchModel = Finder.FindOrThrow<MatchModel>();
            var isDraft = matchModel.MatchType == hydra.enums.MatchType.SoloDraft || matchModel.MatchType == hydra.enums.MatchType.PvPDraft;

            if(isDraft)
            {
                // string.Format with no arguments still parses the text: "{{" becomes "{", and an
                // unmatched brace throws FormatException.
                VOToPlay = new PlayVoiceover(string.Format(audioToPlay), transform);
                Finder.FindOrThrow<CommandExecutor>().Execute(VOToPlay);
            }
        }
    }
}
