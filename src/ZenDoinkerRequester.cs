/*
 * Shows a hint prefab for each displayed card whose entity has an entry in the Doinkers map,
 * places it with the card's visibility transform, and destroys it once the entry is gone. A pass
 * does nothing unless the map's version has changed since the last pass.
 */
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using UnityEngine;

class ZenDoinkerRequester : RenderRequester
{

	[SerializeField]
	private GameObject lakeHintPrefab = null;

	public VersionedMap<EntityID, solnerex.core.eventTriggers.ArrowData> Doinkers = new VersionedMap<EntityID, solnerex.core.eventTriggers.ArrowData>();
	private Dictionary<EntityID, GameObject> doinkerObjects = new Dictionary<EntityID, GameObject>();
	/// <summary>
	/// Map version handled by the last pass. While it equals Doinkers.Version, updateCards leaves
	/// every object as it is.
	/// </summary>
	private ulong cachedVersion = 0;

	protected sealed override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		if(cachedVersion != Doinkers.Version)
		{
			cachedVersion = Doinkers.Version;

			foreach(DataComposition card in cards.Keys)
			{
				EntityID entity = card.GetOne<EntityComponent>().EntityID;
				VisibilityConfiguration visibilityConfig = getConfig(cards, card);

				// This check runs once for each card in cards, so an object is destroyed only
				// while its card is among those passed in.
				if (!Doinkers.ContainsKey(entity) && doinkerObjects.ContainsKey(entity))
				{
					Object.Destroy(doinkerObjects[entity]);
					doinkerObjects.Remove(entity);
				}

				if (Doinkers.ContainsKey(entity))
				{
					GameObject doinkerObject;

					if (!doinkerObjects.ContainsKey(entity))
					{
						doinkerObject = Object.Instantiate<GameObject>(lakeHintPrefab);
						doinkerObjects.Add(entity, doinkerObject);
					}
					else
					{
						doinkerObject = doinkerObjects[entity];
					}

					visibilityConfig.GetOne<VisibilityConfiguration>().Transform.ApplyToTransform(doinkerObject.transform);
				}
			}
		}
	}

	public override int Layer
	{
		get
		{
			return 176;
		}
	}
}
