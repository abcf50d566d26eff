// The engine's part of the start: the match scene's objects, as the scene file would set them.
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The Match scene: the selection, given the board game's choices by its registrar, the
    /// consumer that plays the match's messages on its own command queue, and the match data the
    /// game state configures.
    /// </summary>
    private static void createMatch()
    {
        var playmat = new GameObject("Playmat");
        playmat.AddComponent<solnerex.core.match.selection.Selection>();
        playmat.AddComponent<zen.ZenSelectionRegistrar>();
        playmat.AddComponent<zen.match.MatchCommandQueue>();
        playmat.AddComponent<ZenMatchMessageConsumer>();
        playmat.AddComponent<zen.match.ZenMatchData>();
    }
}
