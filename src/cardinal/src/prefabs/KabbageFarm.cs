using UnityEngine;
using solnerex.core.prefabs;

namespace cardinal.src.prefabs
{
	/// <summary>
	/// Binds the generic loader to the lookup asset assigned in the inspector.
	/// </summary>
	public class KabbageFarm : PrefabLoader<KabbageLookup, MetaKabbage, Kabbage>
	{
		/// <summary>
		/// Remains null until assigned in the inspector; the lookup property returns it unchecked.
		/// </summary>
		[SerializeField] private KabbageLookup kabbages = null;

		/// <summary> Gets the look up. </summary>
		/// <value> The look up. </value>
		protected override KabbageLookup lookup
		{
			get
			{
				return kabbages;
			}
		}
	}
}
