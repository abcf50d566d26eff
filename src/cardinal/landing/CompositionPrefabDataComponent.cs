using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using cardinal.src.data;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.account;
using cardinal.src.stories;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.landing
{
	/// <summary>
	/// our prefab DataComponent combos with a datacomposition object.
	/// The datacomposition is passed to the SubscriptionProvider of the instance.
	/// </summary>
	public class CompositionPrefabDataComponent : PrefabDataComponent<SelectableListItem>
	{
		public readonly DataComposition Data;

		public CompositionPrefabDataComponent(SelectableListItem prefab, DataComposition data) : base(prefab)
		{
			Data = data;
		}

		/// <summary>
		/// The subscribers under the instance are fed through its SubscriptionProvider, so the
		/// prefab must have one.
		/// </summary>
		protected override void configureInstance()
		{
			Instance.GetComponent<SubscriptionProvider>().Data = Data;
		}
	}
}
