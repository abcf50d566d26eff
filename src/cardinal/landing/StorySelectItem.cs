/*
 * Adds a highlight flag, fixed at construction, to the composition list item. configureInstance
 * first lets the base hand the composition to the instance's SubscriptionProvider. It then applies
 * the flag through StorySelectButtonHighlight when the prefab has that component, and leaves
 * prefabs without it unchanged.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using cardinal.src.data;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.account;
using cardinal.src.stories;
using solnerex.core.commands;
using cardinal.src.stories.renderers;

namespace cardinal.landing
{
	public class StorySelectItem : CompositionPrefabDataComponent
	{
		public readonly bool Highlighted;

		public StorySelectItem(SelectableListItem prefab, solnerex.core.data.composition.DataComposition data, bool highlighted) : base(prefab, data)
		{
			Highlighted = highlighted;
		}

		protected override void configureInstance()
		{
			base.configureInstance();

			StorySelectButtonHighlight h = Instance.GetComponent<StorySelectButtonHighlight>();

			if(h != null)
			{
				h.SetHighlight(Highlighted);
			}
		}
	}
}
