using System.Collections.Generic;
using solnerex.core.data.@async;
using solnerex.core.data.providers;
using solnerex.core.session;
using solnerex.core.switchboard.messages;

namespace solnerex.core.switchboard
{
	/// <summary>
	/// Which server features are open. Statuses come from the server on request and then follow
	/// its open and closed notices; a feature the server never named counts as open.
	/// </summary>
	public sealed class FeatureSwitchboard : DataProvider, IAsyncData
	{
		public sealed class Status
		{
			public Status(bool open, Feature feature)
			{
				Open = open;
				Feature = feature;
			}

			public readonly bool Open;

			/// <summary>
			/// The server's description of the feature, null for a feature it never named.
			/// </summary>
			public readonly Feature Feature;
		}

		private static readonly Status UNNAMED = new Status(true, null);

		private readonly Dictionary<string, Status> statuses = new Dictionary<string, Status>();
		private SessionProvider session;

		public Status GetStatus(string featureName)
		{
			Status status;
			return statuses.TryGetValue(featureName, out status) ? status : UNNAMED;
		}

		void IAsyncData.Request()
		{
			if (session == null)
			{
				session = SessionProvider.Find();
				session.AddListener<AllFeatureStatuses_v2>(handle);
				session.AddListener<FeatureIsOpen>(handle);
				session.AddListener<FeatureIsClosed>(handle);
				session.AddListener<SessionProvider.Disconnected>(handle);
			}

			session.Write(new GetFeatureStatuses_v2());
		}

		private void set(Feature feature, bool open)
		{
			statuses[feature.FeatureName] = new Status(open, feature);
		}

		private void handle(AllFeatureStatuses_v2 evt)
		{
			statuses.Clear();
			if (evt.Open != null)
				foreach (var feature in evt.Open)
					set(feature, true);
			if (evt.Closed != null)
				foreach (var feature in evt.Closed)
					set(feature, false);

			Initialized = true;
			markDirty();
		}

		private void handle(FeatureIsOpen evt)
		{
			set(evt.Feature, true);
			markDirty();
		}

		private void handle(FeatureIsClosed evt)
		{
			set(evt.Feature, false);
			markDirty();
		}

		private void handle(SessionProvider.Disconnected evt)
		{
			statuses.Clear();
			Initialized = false;
		}
	}
}
