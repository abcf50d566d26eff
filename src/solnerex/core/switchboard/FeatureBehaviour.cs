using UnityEngine;

namespace solnerex.core.switchboard
{
	/// <summary>
	/// Follows one feature of the server's switchboard: dirtyUpdate runs at start and whenever the
	/// switchboard changes. Without a feature name there is no Model and nothing is bulwarked.
	/// </summary>
	public abstract class FeatureBehaviour : MonoBehaviour
	{
		[SerializeField]
		string featureName = string.Empty;

		private FeatureSwitchboard switchboard;
		private ulong cached;

		/// <summary>
		/// The feature's current status; null without a feature name.
		/// </summary>
		protected FeatureSwitchboard.Status Model
		{
			get { return string.IsNullOrEmpty(featureName) ? null : switchboard.GetStatus(featureName); }
		}

		/// <summary>
		/// True while the server has the feature switched off.
		/// </summary>
		public bool Bulwarked
		{
			get { return Model != null && !Model.Open; }
		}

		protected virtual void start()
		{
		}

		private void Start()
		{
			switchboard = Finder.FindOrThrow<FeatureSwitchboard>();
			start();
			cached = switchboard.Version;
			dirtyUpdate();
		}

		private void Update()
		{
			if (cached != switchboard.Version)
			{
				cached = switchboard.Version;
				dirtyUpdate();
			}
		}

		protected abstract void dirtyUpdate();
	}
}
