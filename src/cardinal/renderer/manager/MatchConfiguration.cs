using System.Collections.Generic;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace cardinal.renderer.manager
{
	/// <summary>
	/// The match's configuration factory: hands out card configurations (visibility, display mode,
	/// animation, collider, hint and parent) from a pool. Configurations leased since the last
	/// prime return to the pool, back at their defaults, only when PrimeConfigurations runs.
	/// </summary>
	public class MatchConfiguration : MonoBehaviour, IConfigurationFactory
	{
		readonly Queue<DataComposition> pooledConfigurations = new Queue<DataComposition>();
		readonly Queue<DataComposition> leasedConfigurations = new Queue<DataComposition>();

		public VisibilityConfiguration GetConfiguration()
		{
			DataComposition composition;
			if (pooledConfigurations.Count > 0)
			{
				composition = pooledConfigurations.Dequeue();
			}
			else
			{
				composition = new DataComposition(
					new VisibilityConfiguration(),
					new ModeData(),
					new CardAnimationData(),
					new ColliderData(),
					new HintConfig(),
					new HierarchyData());
			}
			leasedConfigurations.Enqueue(composition);
			return composition.GetOne<VisibilityConfiguration>();
		}

		/// <summary>
		/// Call before a render pass. Nothing handed out before this call may be kept.
		/// </summary>
		public void PrimeConfigurations()
		{
			foreach (var config in leasedConfigurations)
			{
				config.GetOne<VisibilityConfiguration>().Show = false;
				var mode = config.GetOne<ModeData>();
				mode.Mode = ModeData.DisplayMode.Detailed;
				mode.IsMulligan = false;
				mode.IsReveal = false;
				config.GetOne<CardAnimationData>().AtRest = true;
				config.GetOne<ColliderData>().ColliderDisabled = false;
				config.GetOne<HintConfig>().Hintable = false;
				config.GetOne<HierarchyData>().Parent = null;
				pooledConfigurations.Enqueue(config);
			}
			leasedConfigurations.Clear();
		}
	}
}
