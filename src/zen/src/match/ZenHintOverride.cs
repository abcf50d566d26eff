/*
 * Marks the cards of one playmat pile hintable or not by the visible field: a coroutine resolves
 * the pile entity once match data is ready, and updateCards writes the flag into that entity's
 * hint configuration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.util;
using cardinal.renderer.configData;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using zen.match;
using zen.src.match.data;

namespace zen.src.match
{
	/**
	 * For turning on or off hinting for this entity.
	 */
	[RequireComponent(typeof(ZenPlaymatPileObject))]
	public class ZenHintOverride : RenderRequester {
		public bool visible = true;

		private EntityComponent entity = null;

		void OnEnable()
		{
			StartCoroutine (GetPile ());
		}

		IEnumerator GetPile()
		{
			var zenData = Finder.FindOrThrow<ZenMatchData> ();
			var provider = EntitiesProvider.Find ();
			while (true)
			{
				while (!provider.Initialized || !zenData.Initialized)
				{
					yield return null;
				}
				var pile = GetComponent<ZenPlaymatPileObject> ().PileName;
				var entities = provider.Entities;
				entity = entities.GetPlaymatPile (pile);

				// Once match data stops being initialized, the loop goes back and resolves the
				// pile again after the next initialization.
				while (zenData.Initialized)
				{
					yield return null;
				}
			}
		}

		override protected void updateCards (IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			// Before the coroutine has found the pile, nothing is changed.
			if (entity != null)
			{
				var config = getConfig (cards, entity);	
				config.GetOne<HintConfig> ().Hintable = visible;
			}
		}

		public override int Layer {
			get { return 48; }
		}
	}
}
