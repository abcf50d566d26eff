/*
 * Chooses which kind of queue tip the rotator shows from the matchmaking dialog data: none until a
 * model arrives, versus tips for PvP and practice tips otherwise.
 */
using UnityEngine;
using solnerex.core.ui;
using cardinal.src.versus.UI;
using solnerex.core.match;

namespace cardinal.src.ui.queuetips
{
	public class MatchmakingDialogQueueTips : Subscriber<MatchmakingDialogData>
	{
		[SerializeField]
		private TipRotator display;


		private void Awake()
		{
			display.TipType = TipRotator.QueueTipType.NONE;
		}
		
		protected override void modelChanged()
		{
			base.modelChanged();
			display.TipType = model.IsPvP? TipRotator.QueueTipType.VersusBattle : TipRotator.QueueTipType.Practice;
		}
	}
}
