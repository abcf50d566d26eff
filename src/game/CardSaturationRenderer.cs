/*
 * Copies the Desaturated flag of the nearest CardSaturationController on this object or its
 * ancestors into the material's "_Desaturation" float, as 1 or 0. It writes only when the flag
 * differs from the last value written. It disables itself if no controller is found at Start, or
 * if the controller later becomes null.
 */
namespace game
{
    using solnerex.core.render;
    using UnityEngine;

    public class CardSaturationRenderer : MonoBehaviour
    {
        private CardSaturationController controller;

        private void Start()
        {
            this.controller = this.GetComponentInParent<CardSaturationController>();
            if (this.controller == null)
            {
                this.enabled = false;
            }
        }

        /// <summary>
        /// Null means nothing has been written yet, so the first Update always sets the material.
        /// </summary>
        private bool? cachedDesaturate;

        private void Update()
        {
            if (this.controller == null)
            {
                this.enabled = false;
            }
            else
            {
                var needsUpdate = this.cachedDesaturate != this.controller.Desaturated || this.cachedDesaturate == null;

                if (needsUpdate)
                {
                    this.cachedDesaturate = this.controller.Desaturated;
                    this.SafeMaterial().SetFloat("_Desaturation", this.controller.Desaturated ? 1 : 0);
                }
            }
        }
    }
}
