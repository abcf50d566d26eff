namespace cardinal.src.ui {
	using System.Collections.Generic;

	using solnerex.core;
	using solnerex.core.switchboard;

	using UnityEngine;


	/// <summary><para>Activates the target game object if the bulwark is open, otherwise deactivates it.</para></summary>
	public class CardinalBulwarkedGameObjectControl
		: MonoBehaviour
	{
		/// <summary>
		/// Each value maps to a switchboard key in bulwarkingOptionsMap, so a new value needs a map
		/// entry or the lookup throws.
		/// </summary>
		public enum BulwarkingType {
			RMT = 0,
			FriendChallenges,
			Social,
			Chat
		}

		//<summary>Set the type to which bulwarking state you want to check on the FeatureSwitchboard</summary>
		[SerializeField]
		public BulwarkingType type;

		//<summary>The target gameobject to disable if the bulwark is closed</summary>
		[SerializeField]
		protected GameObject target;

		[SerializeField]
		public bool invertAction = false;

		protected FeatureSwitchboard bulwark;
		protected ulong cachedVersion;

		protected Dictionary<BulwarkingType, string> bulwarkingOptionsMap = new Dictionary<BulwarkingType, string>{
		{BulwarkingType.RMT, "realcurrencyfeature"},
		{BulwarkingType.FriendChallenges, "Matchfriendfeature"},
		{BulwarkingType.Social, "socialfeature"},
		{BulwarkingType.Chat, "chatfeature"}
		};

		private void Start() {
			Finder.FindOrThrow(out this.bulwark);

			this.init();
		}

		protected virtual void init() {
			UpdateState();
		}

		private void Update() {
			// Re-evaluates only when the switchboard version changes. Start has already applied
			// the initial state.
			if (this.cachedVersion != this.bulwark.Version) {
				this.cachedVersion = this.bulwark.Version;
				UpdateState();
			}
		}

		protected virtual void UpdateState() {
			bool isOpen;
			// invertAction acts while the feature is closed instead of open.
			if (invertAction) {
				var tmp = bulwark.GetStatus(this.bulwarkingOptionsMap[type]);
				isOpen = !tmp.Open;
			} else
				isOpen = bulwark.GetStatus(this.bulwarkingOptionsMap[type]).Open;
				
			this.target.SetActive(isOpen);
		}
	}

}
