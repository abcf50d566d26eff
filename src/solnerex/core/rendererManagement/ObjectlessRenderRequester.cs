/*
 * Render requester with no scene object of its own. It calls Register when it is constructed, and
 * it passes each card update, together with this instance, to the callback given by its creator.
 */
using System;
using System.Collections.Generic;

using solnerex.core.data.composition;

using solnerex.core.rendererManagement.configData;

namespace solnerex.core.rendererManagement
{
	public sealed class ObjectlessRenderRequester : DisposableRenderRequester
	{
		private readonly Action<IDictionary<DataComposition,VisibilityConfiguration>,ObjectlessRenderRequester> requesterRequester;
		
		public ObjectlessRenderRequester(Action<IDictionary<DataComposition,VisibilityConfiguration>,ObjectlessRenderRequester> requesterRequester, int layer)
		{
			this.requesterRequester = requesterRequester;
			Layer = layer;
			
			Register();
		}
		
		public override void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			requesterRequester(cards, this);
		}
	}
}
