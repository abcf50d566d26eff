/*
 * Swaps sprites whenever the parent's child count changes: an odd sibling index picks textureOne
 * and an even one picks textureTwo, so index 3 gets textureOne.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui
{

    public class AlternatingTexture : MonoBehaviour
    {

        [SerializeField]
        private Image image;

        [SerializeField]
        private Sprite textureOne;

        [SerializeField]
        private Sprite textureTwo;

        private int cachedChildCount;

        private void Update()
        {
            if( transform.parent.childCount != cachedChildCount )
            {
                image.sprite = ( ( transform.GetSiblingIndex() % 2 ) == 1 ) ? textureOne : textureTwo;
                cachedChildCount = transform.parent.childCount;
            }
        }
    }

}
