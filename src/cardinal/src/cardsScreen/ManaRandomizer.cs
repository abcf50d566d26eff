/*
 * In Awake, gives the attached Image a copy of its material with a random four-component
 * _textureOffset. Each component comes from UnityEngine.Random.value, in the range 0 to 1.
 */
namespace cardinal.src.cardsScreen
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using solnerex.core;

    [RequireComponent(typeof(Image))]
    public class ManaRandomizer : MonoBehaviour
    {
        private Image image;
        private void Awake()
        {
            this.image = this.GetComponent<Image>();
            // Copying first keeps the offset off the original material, which other Images may
            // share.
            var material = new Material(this.image.material);
            material.SetVector("_textureOffset", new Vector4(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value));
            this.image.material = material;
        }
    }
}
