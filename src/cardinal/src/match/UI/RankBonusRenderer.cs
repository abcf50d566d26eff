/*
 * Shows the bonus object only in bonus matches. It starts hidden, and its state is set from the
 * match options whenever the subscribed entity changes.
 */
using solnerex.core;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.UI {
	public class RankBonusRenderer : Subscriber< EntityComponent > {
		[SerializeField]
		private GameObject bonus;
		
		private HydraMatchData match;

		private void Awake() {
			bonus.SetActive( false );
		}

		protected override void start() {
			base.start();
			match = Finder.FindOrThrow< HydraMatchData >(); 
		}

		protected override void modelChanged() {
			base.modelChanged();
			bonus.SetActive( match.Options.IsBonusMatch );
		}
	}
}
