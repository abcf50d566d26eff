using cardinal.renderer.configData;
using solnerex.core.rendererManagement;
using UnityEngine;

namespace cardinal.match.render
{
	/// <summary>
	/// A render requester of the match's card areas: the cards it places are drawn in its display
	/// mode, and the renderer manager gives it the render provider to measure them.
	/// </summary>
	public abstract class MatchCardsRequester : RenderRequester
	{
		[SerializeField]
		protected ModeData.DisplayMode displayMode = ModeData.DisplayMode.Detailed;

		protected RendererManager manager { get { return RendererManager.Get(); } }

		[SerializeField]
		protected bool showCards = true;
	}
}
