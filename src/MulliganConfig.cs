/*
 * Holds inspector-tuned stagger times and sound keys for the mulligan sequence, each in a private
 * serialized field behind a read-only property. The player side has four staggers (first draw,
 * return, redraw, move to hand) and the opponent side three, all defaulting to 1. Sound settings
 * are plain string keys, and the select and unselect keys default to empty.
 */
using UnityEngine;
using solnerex.core;

public class MulliganConfig : UnityEngine.MonoBehaviour
{
    [SerializeField]
    private float playerFirstDrawStagger = 1f;

    /// <summary>
    /// Getter only, so these values change through the inspector or serialization, not through this
    /// class's API.
    /// </summary>
    public float PlayerFirstDrawStagger
    {
        get { return playerFirstDrawStagger; }
    }

    [SerializeField]
    private float playerReturnStagger = 1f;

    public float PlayerReturnStagger
    {
        get { return playerReturnStagger; }
    }

    [SerializeField]
    private float playerRedrawStagger = 1f;

    public float PlayerRedrawStagger
    {
        get { return playerRedrawStagger; }
    }

    [SerializeField]
    private float playerMoveHandStagger = 1f;

    public float PlayerMoveHandStagger
    {
        get { return playerMoveHandStagger; }
    }

    [SerializeField]
    private float opponentFirstDrawStagger = 1f;

    public float OpponentFirstDrawStagger
    {
        get { return opponentFirstDrawStagger; }
    }

    [SerializeField]
    private float opponentReturnStagger = 1f;

    public float OpponentReturnStagger
    {
        get { return opponentReturnStagger; }
    }

    [SerializeField]
    private float opponentRedrawStagger = 1f;

    public float OpponentRedrawStagger
    {
        get { return opponentRedrawStagger; }
    }

    [SerializeField]
    private string playerMulliganReturnSound = "Card_swoosh_mulliganreturn";

    public string PlayerMulliganReturnSound
    {
        get { return playerMulliganReturnSound; }
    }

    [SerializeField]
    private string playerMulliganToHandSound = "Card_mulligan_insertplayerhand";

    public string PlayerMulliganToHandSound
    {
        get { return playerMulliganToHandSound; }
    }

    [SerializeField]
    private string playerDeckToMulliganSound = "FIX ME ALEX MORROW!";

    public string PlayerDeckToMulliganSound
    {
        get { return playerDeckToMulliganSound; }
    }

    [SerializeField]
    private string opponentMulliganReturnSound = "Card_swoosh_mulliganreturn_enemy";

    public string OpponentMulliganReturnSound
    {
        get { return opponentMulliganReturnSound; }
    }

    /// <summary>
    /// The property returns this array itself, not a copy, so writing into the returned array
    /// changes it for every later reader.
    /// </summary>
    [SerializeField]
    private string[] opponentPostMulliganDrawSounds = new[] { "Card_mulligan_insertenemyhand", "Card_swoosh_revealoneenemy" };

    public string[] OpponentPostMulliganDrawSounds
    {
        get { return opponentPostMulliganDrawSounds; }
    }

    [SerializeField]
    private string cardSelectSound = string.Empty;

    public string CardSelectSound
    {
        get { return cardSelectSound; }
    }

    [SerializeField]
    private string cardUnselectSound = string.Empty;

    public string CardUnselectSound
    {
        get { return cardUnselectSound; }
    }
}
