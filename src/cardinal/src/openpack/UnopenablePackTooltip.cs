/*
 * Switches the text of the required StringTooltipSource between the openable and unopenable
 * strings, depending on whether the subscribed pack data is openable at the server's current time.
 * The check runs every update, but only once the session is initialized and a model is present, so
 * the tooltip keeps its previous string until then.
 */
using cardinal.data;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.openpack
{
	[RequireComponent(typeof(StringTooltipSource))]
	public class UnopenablePackTooltip : Subscriber<OpenableData>
	{
		[SerializeField] private string openableTooltipString = default(string);
		[SerializeField] private string unopenableTooltipString = default(string);

		private solnerex.core.session.SessionProvider sessionProvider = null;
		private StringTooltipSource tooltip;

		protected override void start()
		{
			base.start();

			GameObjectUtil.GetComponentOrThrow(this, out tooltip);
			Finder.FindOrThrow(out sessionProvider);
		}

		protected override void update()
		{
			base.update();
			if( sessionProvider != null && sessionProvider.Initialized && model != null )
				tooltip.TooltipString =
					model.IsOpenable(sessionProvider.Session.ServerTimeNow()) ?
					openableTooltipString :
					unopenableTooltipString;
		}
	}
}
