/*
 * Stores a purchase state for each product in player preferences, creating one enum preference
 * definition per archetype ID on first use and caching it. Get and Set both reject a null ID and
 * then go through that same cached definition.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.ids;
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs.definitions;

namespace cardinal.src.store.data
{
	//============================================================================
	public static class OTPProductState
	{
		public enum States { New, Seen, Purchased, ForcedUnavailable}

		/// <summary>
		/// The key comes from the ID's ToString(), so two IDs that print the same text share one
		/// stored value.
		/// </summary>
		const string FORMAT = "Product.{0}.State";
		/// <summary>
		/// Shared for the life of the process; entries are added on first use and never removed.
		/// </summary>
		static Dictionary<ArchetypeID, EnumPrefDefinition<States>> definitions = new Dictionary<solnerex.core.archetypes.ArchetypeID, EnumPrefDefinition<States>>();

		//============================================================================
		public static solnerex.core.settings.IWritableSetting<States> Get(ArchetypeID product)
		{
			if(product == null)
				throw new ArgumentNullException("product");

			return getDefinition(product).Get();
		}

		//============================================================================
		public static void Set(ArchetypeID product, States state)
		{
			if(product == null)
				throw new ArgumentNullException("product");

			getDefinition(product).Set(state);
		}

		//============================================================================
		static EnumPrefDefinition<States> getDefinition(ArchetypeID product)
		{
			EnumPrefDefinition<States> definition;
			if(!definitions.TryGetValue(product, out definition))
			{
				// A product never stored reads as States.New; the setting namespace is read only
				// when the definition is first created.
				definition = new EnumPrefDefinition<States>(string.Format(FORMAT, product), true, States.New, preferences.Prefs.SettingNamespace.Get());
				definitions.Add(product, definition);
			}

			return definition;
		}

	}
}
