using UnityEngine;

namespace cardinal.src.match.effects.runes {
    /// <summary>
    /// One glyph of the playmat that rune modules light by its position.
    /// </summary>
    public class Rune : MonoBehaviour {
    }
}
