/*
 * Shows the sprite for the player's upgrade level, with level 1 mapped to index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using zen.data;

namespace zen.src.zen.match.renderer
{
    public class LevelRenderer : VersionedSubscriber<PlayerData>
    {
        [SerializeField] private Sprite[] upgradeLevels = null;
        [SerializeField] private Image image = null;

        protected override void dirtyUpdate()
        {
            // With 3 sprites, level 0 clamps to index 0 and level 5 to index 2.
            image.sprite = upgradeLevels[Mathf.Clamp(Model.Level - 1, 0, upgradeLevels.Length - 1)];
        }
    }
}
