/*
 * Picks and loads the prefab for a card from its flavor list, then ties each created renderer
 * instance to the card's data. GetPrefabFor adds the serialized entity flavor to the config's
 * FlavorConfig and maps the flavor hash to a resource path through the lookup. It then loads the
 * prefab from Resources, caching both steps. rendererCreated stores each instance's subscription
 * provider, child animator and transform, keyed by instance, for updateRendererWithData to read;
 * removal drops the entry.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.prefabs.implementations.byflavor;
using UnityEngine;
using cardinal.renderer.configData;
using solnerex.core.rendererManagement.configData;

using solnerex.core.prefabs;
using cardinal.renderer;
using lotus.renderer.manager;

namespace src.match.renderManagement.flavoredRenderProvider
{

	public class PrefabByFlavorRenderProviderRequester : RenderProviderRequester
	{
		public struct FlavoredRendererEntry
		{
			public GameObject gameObject;
			public Animator anim;
			public SubscriptionProvider provider;
			public Transform transform;

			public FlavoredRendererEntry(GameObject go, Animator a, SubscriptionProvider p, Transform t)
			{
				this.gameObject = go;
				this.anim = a;
				this.provider = p;
				this.transform = t;
			}
		}

		[SerializeField]
		private string entityFlavor = "";

		[SerializeField]
		private PrefabByFlavorLookup prefabLookup = null;
		private Dictionary<GameObject, FlavoredRendererEntry> flavoredRenderers = new Dictionary<GameObject, FlavoredRendererEntry>();
		/// <summary>
		/// Keyed by FlavorHash, so configs with the same flavor set share one lookup result. A
		/// failed lookup is not stored, so it is searched again on every call.
		/// </summary>
		private Dictionary<long, string> resourcePathCache = new Dictionary<long, string>();
		private Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();

		protected override GameObject GetPrefabFor(DataComposition card, DataComposition config)
		{
			FlavorConfig flavorConfig = config.GetOne<FlavorConfig>();

			if (!string.IsNullOrEmpty(this.entityFlavor))
			{
				// This changes the passed config's FlavorConfig itself, so the entity flavor also
				// counts toward the hash used below. AddFlavor ignores it if it is already there.
				flavorConfig.AddFlavor(this.entityFlavor);
			}

			// ------ Search for the prefab resource path.
			string resourcePath = null;
			if (this.resourcePathCache.TryGetValue(flavorConfig.FlavorHash, out resourcePath) == false) 
			{
				var context = new PrefabFlavorContext(flavorConfig.Flavors);
				PrefabLookupEntry<PrefabFlavorsMetaData> entry;

				if (this.prefabLookup.TryGetFirst(context, out entry))
				{
					resourcePath = entry.ResourcePath;
					this.resourcePathCache[flavorConfig.FlavorHash] = resourcePath;
				}
			}

			if (resourcePath == null)
			{
				return null;
			}

			// ------ Load the prefab from Resources
			GameObject prefabAsset = null;
			if (this.prefabCache.TryGetValue(resourcePath, out prefabAsset) == false)
			{
				// A null load result is cached too, so a missing asset, or one that is not a
				// GameObject, is not loaded again on later calls.
				prefabAsset = Resources.Load(resourcePath) as GameObject;
				this.prefabCache[resourcePath] = prefabAsset;
			}
			return prefabAsset;
		}

		protected override void rendererCreated(GameObject gameObject)
		{
			SubscriptionProvider sp = gameObject.GetComponent<SubscriptionProvider>();
			Animator ani = gameObject.GetComponentInChildren<Animator>();
			FlavoredRendererEntry entry = new FlavoredRendererEntry(gameObject, ani, sp, gameObject.transform);
			this.flavoredRenderers[gameObject] = entry;
		}

		protected override void rendererRemoved(GameObject gameObject)
		{
			this.flavoredRenderers.Remove(gameObject);
		}

		protected override void updateRendererWithData(GameObject gameObject, DataComposition card, DataComposition config)
		{
			// The dictionary indexer throws KeyNotFoundException unless rendererCreated was called
			// for this instance first.
			FlavoredRendererEntry entry = this.flavoredRenderers[gameObject];
			entry.provider.Data = card;

			config.GetOne<GameObjectConfig>().Configure(entry);

			HierarchyData hierarchy = config.GetOne<HierarchyData>();
			if (entry.transform.parent != hierarchy.Parent)
			{
				// This allows us to use a preprepared parent within the system rather than have RenderProviders create random empty GameObjects.
				entry.transform.parent = hierarchy.Parent;
			}
		}

		public override int Layer
		{
			get
			{
				return 256;
			}
		}
	}

}
