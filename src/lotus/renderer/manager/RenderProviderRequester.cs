/*
 * Keeps one instantiated GameObject per card and makes, reuses or destroys them each time
 * updateCards receives the current cards with their visibility configurations. The renderers map
 * holds each card's live instance and the prefab it came from. staleRenderers is scratch state
 * that is rebuilt on every call: it starts with every displayed card and loses each card that is
 * reused. Subclasses choose prefabs, fill instances with data and are told of creation and removal
 * through the abstract hooks.
 */
using System.Collections.Generic;

using UnityEngine;

using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

namespace lotus.renderer.manager
{
	public abstract class RenderProviderRequester : RenderRequester
	{
		/// <summary>
		/// When true, each card rendered in a pass has its configuration's Show set to false
		/// afterwards.
		/// </summary>
		[SerializeField]
		private bool preventFurtherRendering = true;
		private Dictionary<DataComposition, RenderEntry> renderers = new Dictionary<DataComposition, RenderEntry>();  

		private Dictionary<DataComposition, GameObject> staleRenderers = new Dictionary<DataComposition, GameObject>();
		
		
		protected RenderProviderRequester()
		{
		}

		protected abstract GameObject GetPrefabFor(DataComposition card, DataComposition config);

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> icards)
		{


			// The cast requires the caller to pass a Dictionary; any other IDictionary
			// implementation throws InvalidCastException.
			Dictionary<DataComposition, VisibilityConfiguration> cards = (Dictionary<DataComposition, VisibilityConfiguration>)icards;

			// Find out which CardIDs are displayed, but may need to be updated/removed
			this.staleRenderers.Clear();
			foreach (KeyValuePair<DataComposition, RenderEntry> pair in renderers)
			{
				this.staleRenderers[pair.Key] = pair.Value.instance;
			}

			foreach(KeyValuePair<DataComposition, VisibilityConfiguration> pair in cards)
			{
				DataComposition item = pair.Key;
				VisibilityConfiguration config = getConfig(cards, item);		// store da config.
				
				if (config.Show == true)
				{
					GameObject prefab = GetPrefabFor(item, config.Composition);
					
					// Try to reuse the display for instance
					if (prefab != null && staleRenderers.ContainsKey(item) && renderers[item].prefab == prefab)
					{
						GameObject staleRenderer = this.staleRenderers[item];
						this.staleRenderers.Remove(item);
					}
					else if (prefab != null)
					{
						// A prefab change replaces the entry, and the old instance stays in
						// staleRenderers so it is destroyed at the end.
						if (renderers.ContainsKey(item))
						{
							rendererRemoved(renderers[item].instance);
						}

						GameObject instance = GameObject.Instantiate(prefab);
						instance.transform.parent = transform;
						renderers[item] = new RenderEntry(instance, prefab);
						rendererCreated(instance);
					}
					
					if (renderers.ContainsKey(item))
					{
						config.Transform.ApplyToTransform(renderers[item].instance.transform);

						updateRendererWithData(renderers[item].instance, item, config.Composition);
						config.Show = !preventFurtherRendering;
					}
				}
			}
			
			foreach(KeyValuePair<DataComposition, GameObject> existing in staleRenderers){
				// Example: card A had instance X from prefab P and now gets prefab Q, so the map
				// holds a new instance Y. X differs from Y, so X is only destroyed here, because
				// its removal hook already ran. Cards that were hidden, got no prefab or are gone
				// still map to their stale instance, so they are removed from the map, reported
				// and destroyed.
				if (existing.Value == renderers[existing.Key].instance)
				{
					renderers.Remove(existing.Key);
					rendererRemoved(existing.Value);
				}

				Object.Destroy(existing.Value);
			}
		}
		
		protected abstract void updateRendererWithData(GameObject gameObject, DataComposition card, DataComposition config);

		protected abstract void rendererCreated(GameObject gameObject);

		protected abstract void rendererRemoved(GameObject gameObject);
		
		private struct RenderEntry
		{public RenderEntry(GameObject instance, GameObject prefab)
			{
				this.instance = instance;
				this.prefab = prefab;
			}
			
			public GameObject instance;
			public GameObject prefab;
		}
	}
}
