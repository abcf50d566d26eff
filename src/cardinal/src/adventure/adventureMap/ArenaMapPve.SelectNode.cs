using System.Collections;
using cardinal.adventure;
using cardinal.adventure.commands;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.adventure.adventureMap
{
    public partial class ArenaMapPvE
    {
        /// <summary>
        /// Requests the match against the selected opponent node of the draft's map.
        /// </summary>
        private IEnumerator selectNode(AdventureModel adventure, int index)
        {
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(new RequestQuestMatch(adventure.DraftEntryID, index));
        }
    }
}
