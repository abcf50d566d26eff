/*
 * Sorts a string-array attribute of hanger names into keyword, status and suppress-effect sets,
 * plus a list of leftover strings. Each public view triggers that rebuild when the combined
 * version has changed, and it returns the same wrapper object on every call. Count and ToString
 * read the raw array directly, without sorting.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.data.readonlyWrappers;

using hydra.enums;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace cardinal.data
{
	public class HydraAdditionalHangersData : VersionedDataComponent
	{
		private readonly IAttribute<string[]> attribute;

		private readonly HashSet<Keywords> keywords;
		private readonly ReadOnlyHashSet<Keywords> _Keywords;

		private readonly HashSet<Statuses> statuses;
		private readonly ReadOnlyHashSet<Statuses> _Statuses;

		private readonly HashSet<SuppressEffects> suppressEffects;
		private readonly ReadOnlyHashSet<SuppressEffects> _SuppressEffects;

		private readonly List<string> additionalStrings;
		private readonly ReadOnlyCollection<string> _AdditionalStrings;
		/// <summary>
		/// Format key for hangers that parse as a subtype; the hanger text fills {0}.
		/// </summary>
		private const string SUBTYPE_GROUP_KEY = "subtypegroup.{0}";

		public HydraAdditionalHangersData(IAttribute<string[]> attribute)
		{
			this.attribute = attribute;
			keywords = new HashSet<Keywords>(KeywordComparer.Default);
			_Keywords = new ReadOnlyHashSet<Keywords>(keywords);
			statuses = new HashSet<Statuses>(StatusesComparer.Default);
			_Statuses = new ReadOnlyHashSet<Statuses>(statuses);
			suppressEffects = new HashSet<SuppressEffects>(SuppressEffectsComparer.Default);
			_SuppressEffects = new ReadOnlyHashSet<SuppressEffects>(suppressEffects);
			additionalStrings = new List<string>();
			_AdditionalStrings = new ReadOnlyCollection<string>(additionalStrings);
		}

		public int Count
		{
			get
			{
				return attribute.Value != null ? attribute.Value.Length : 0;
			}
		}

		public override string ToString()
		{
			if(attribute.Value == null)
			{
				return "HydraAdditionalHangersData";
			}
			else
			{
                return string.Format("HydraAdditionalHangersData - {0}", string.Join(",", attribute.Value));
			}
		}

		public ReadOnlyHashSet<Keywords> Keywords
		{
			get
			{
				update();
				return _Keywords;
			}
		}

		public ReadOnlyHashSet<Statuses> Statuses
		{
			get
			{
				update();
				return _Statuses;
			}
		}

		public ReadOnlyHashSet<SuppressEffects> SuppressEffects
		{
			get
			{
				update();
				return _SuppressEffects;
			}
		}

		public ReadOnlyCollection<string> AdditionalStrings
		{
			get
			{
				update();
				return _AdditionalStrings;
			}
		}

		private ulong cachedVersion;
		
		private void update()
		{
			// Every collection is cleared and refilled from the whole array, so hangers that were
			// removed drop out too.
			if (cachedVersion != Version)
			{
				cachedVersion = Version;
				keywords.Clear();
				statuses.Clear();
				suppressEffects.Clear();
				additionalStrings.Clear();
				if (attribute.Value != null)
				{
					// Each hanger goes to the first enum it parses as, tried in the order keyword,
					// status, suppress effect, subtype. Reordering these checks would move names
					// that are valid in several enums.
					foreach (string hanger in attribute.Value)
					{
                        Keywords keyword;
					    Statuses status;
					    SuppressEffects suppressEffect;
					    Subtypes subtype;
					    
						if (EnumUtil.TryParse(hanger, out keyword))
						{
                            keywords.Add(keyword);
						}
						else if (EnumUtil.TryParse(hanger, out status))
						{
                            statuses.Add(status);
						}
						else if (EnumUtil.TryParse(hanger, out suppressEffect))
						{
                            suppressEffects.Add(suppressEffect);
						}
						else if(EnumUtil.TryParse(hanger, out subtype))
						{
                            // Subtype names are stored as keys, so a hanger X becomes
                            // "subtypegroup.X"; hangers that match no enum go in unchanged.
                            additionalStrings.Add(string.Format(SUBTYPE_GROUP_KEY, hanger));
                        }
						else
						{
                            // Unlike the sets, this list keeps duplicates in attribute order.
                            additionalStrings.Add(hanger);
						}
					}
				}
			}
		}

		public override ulong Version
		{
			get
			{
				// Adding the attribute version to the base version makes a new array value trigger
				// a rebuild.
				return base.Version + attribute.Version;
			}
		}
	}
}
