/*
 * Loads every sprite at a resource path, such as the slices of one texture, and keeps the first
 * whose name matches the configured sprite name.
 */
using UnityEngine;

namespace cardinal.src.assets
{
    public class SpriteLoader : ResourceLoader<Sprite>
    {
        private readonly string spriteName;

        public SpriteLoader(string assetPathFormat, string spriteName) : base(assetPathFormat)
        {
            this.spriteName = spriteName;
        }

        protected override void loadAsset(string fullPath)
        {
            // The path comes from the base class, which applies the format given to the
            // constructor.
            Sprite[] sprites = Resources.LoadAll<Sprite>(fullPath);
            
            foreach (Sprite sprite in sprites)
            {
                // Name matching is exact; if no sprite matches, asset is left unchanged.
                if (sprite.name == spriteName)
                {
                    asset = sprite;
                    break;
                }
            }
        }
    }
}
