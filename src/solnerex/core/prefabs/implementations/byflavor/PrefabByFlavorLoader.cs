/*
 * A PrefabLoader for flavor metadata whose lookup is the PrefabByFlavorLookup asset assigned in
 * the inspector.
 */
namespace solnerex.core.prefabs.implementations.byflavor
{
	using core.prefabs;
	using UnityEngine;

	public class PrefabByFlavorLoader : PrefabLoader<PrefabByFlavorLookup, PrefabFlavorsMetaData, PrefabByFlavorMetadata>
	{
		[SerializeField]
		PrefabByFlavorLookup byFlavorLookup;

		protected override PrefabByFlavorLookup lookup
		{
			get { return byFlavorLookup; }
		}
	}
}
