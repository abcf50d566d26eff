using UnityEngine;

namespace solnerex.core.match.data
{
    /// <summary>
    /// A player's side of the playmat: the objects under it belong to the player at this index,
    /// -1 for none.
    /// </summary>
    public class PlayerObject : MonoBehaviour
    {
        public int PlayerIndex = -1;
    }
}
