/*
 * Holds guild quest options, copied into its own read-only list at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public class QuestChoice
{
    public readonly ReadOnlyCollection<GuildQuest> Options;
    public QuestChoice(IEnumerable<GuildQuest> options)
    {
        Options = new List<GuildQuest>(options).AsReadOnly();
    }
}
