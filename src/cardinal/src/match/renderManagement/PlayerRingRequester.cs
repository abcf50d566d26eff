/*
 * Asks the renderer to draw the subscribed data composition as a ring at this object's transform.
 * The ring is shown once the edict charges component reports more than zero charges. Start
 * subscribes through SubscriptionProvider and onDestroy unsubscribes. Republish fetches the
 * charges component from the subscribed data, and updateCards reads it on each render pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.data.composition.subscription;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
namespace cardinal.src.match.renderManagement
{
    public class PlayerRingRequester : RenderRequester, ISubscriber
    {
        private Transform myTransform;
        private SubscriptionProvider provider;
        /// <summary>
        /// This flag is only ever set to true here, so after it turns on, the ring stays visible
        /// for the life of this requester.
        /// </summary>
        private bool show;
        private HydraEdictCharges edictCharges;

		protected override void start()
		{
		    this.myTransform = this.transform;
            SubscriptionProvider.Subscribe(this, out this.provider);
		}

	    protected override void onDestroy()
	    {
	        SubscriptionProvider.Unsubscribe(this.provider, this);
	    }

        /// <summary>
        /// A false state leaves show unchanged, so dropping back to zero charges does not hide the
        /// ring.
        /// </summary>
        private void updateIfShouldShow(bool state)
        {
            if (state)
            {
                this.show = true;
                return;
            }
        }


        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            if (this.Data != null)
            {
                VisibilityConfiguration dataToRender = this.getConfig(cards, this.Data);
                // edictCharges is filled only by Republish, so this line relies on Republish
                // having found the component first.
                this.updateIfShouldShow((this.edictCharges.Charges > 0));
                dataToRender.Show = this.show;
                dataToRender.Transform = new GlobalTransform(this.myTransform);
                // Display mode is forced to Ring on every pass, along with visibility and
                // transform.
                dataToRender.GetOne<ModeData>().Mode = ModeData.DisplayMode.Ring;
            }
        }

        public override int Layer
        {
            get
            {
                return 0;
            }
        }

        public DataComposition Data
        {
            get
            {
                return this.provider.Data;
            }
        }

        public void Republish()
        {
            // Both checks stop the lookup before start has subscribed or before the provider holds
            // any data.
            if (this.provider != null && this.Data != null)
            {
                this.Data.TryGetOne(out edictCharges);
            }
        }

        /// <summary>
        /// Nothing to do per frame; the interface requires the member.
        /// </summary>
        void ISubscriber.ManagedUpdate()
        {
        }

        Transform ISubscriber.transform
        {
            get
            {
                return this.transform;
            }
        }
	}
}
