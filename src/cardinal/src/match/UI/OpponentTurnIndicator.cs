/*
 * Shows the active object and hides the inactive one while the model's PlayerIsActive is true, and
 * does the reverse otherwise; Awake starts in the inactive state, so nothing shows as active
 * before the first dirty update.
 */
using cardinal.match.data;
using zen.data;
using cardinal.src.match;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.readonlyWrappers;
using UnityEngine;
using UnityEngine.Serialization;

namespace cardinal.src.match.UI {
	public class OpponentTurnIndicator : VersionedSubscriber<PlayerIsActiveData> {
		[SerializeField]
		private GameObject active;

		[SerializeField]
		private GameObject inactive;

		private void Awake () {
			this.setActive ( false );
		}

		protected override void dirtyUpdate () {
			this.setActive ( this.model.PlayerIsActive );
		}

		private void setActive ( bool isActive ) {
			this.active.SetActive ( isActive );
			this.inactive.SetActive ( !isActive );
		}
	}
}
