/*
 * Builds keyword text for an entity by comparing its keywords with those of its original
 * archetype. Original keywords come from the archetype named by the entity's archetype ID. Removed
 * keywords and suppression effects come from entity attributes, and each of the three is cached in
 * a set keyed by its attribute version. generateText splits the base keyword collection into an
 * added group and an original group, styles the added ones, and greys out native keywords that
 * were removed. Silence changes which groups are built.
 */
using System;
using solnerex.core.archetypes;
using hydra.attributes;
using solnerex.core.attributes;
using hydra.enums;
using StringBuilder = System.Text.StringBuilder;
using cardinal.data;
using Mathf = UnityEngine.Mathf;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.data
{
	public class HydraEntityKeywordData : HydraKeywordData
	{
		private IAttribute<ArchetypeID> archAttribute;
		private IAttribute<SuppressEffects[]> suppressFXAttribute;
		private IAttribute<Keywords[]> removedKeywordsAttribute;

		/// <summary>
		/// The underscored sets are version-cached. addedKeywords, readdedKeywords and
		/// mutableOriginalKeywords are scratch sets, filled in generateText and cleared at its end.
		/// </summary>
		private readonly HashSet<Keywords> _originalKeywords =
			new HashSet<Keywords>(KeywordComparer.Default);

		private readonly HashSet<Keywords> addedKeywords =
			new HashSet<Keywords>(KeywordComparer.Default);

		private readonly HashSet<Keywords> _removedKeywords =
			new HashSet<Keywords>(KeywordComparer.Default);

		private readonly HashSet<Keywords> readdedKeywords =
			new HashSet<Keywords>(KeywordComparer.Default);

		private readonly HashSet<Keywords> mutableOriginalKeywords =
			new HashSet<Keywords>(KeywordComparer.Default);

		private readonly Archetypes archetypes;
		private readonly HashSet<SuppressEffects> _suppressEffects =
			new HashSet<SuppressEffects>(SuppressEffectsComparer.Default);


		/// <summary>
		/// Set by generateText and read through HasAddedKeywords.
		/// </summary>
		bool hasAddedKeywords;
		ulong removedKeywordsVersion;
		ulong archIDVersion;
		ulong suppressFXVersion;
		
		protected Style addedKeywordStyle = new Style { Color = Color.green, FontStyle = FontStyle.Bold };
		protected Style removedKeywordStyle = new Style { Color = "808080".Hex(), FontStyle = FontStyle.Bold };

		public HydraEntityKeywordData(ReadOnlyAttributes attributes) : base(attributes)
		{
			archAttribute = attributes.GetAttribute<ArchetypeID>(HydraAttributes.ArchID);
			suppressFXAttribute = attributes.GetAttribute<SuppressEffects[]>(HydraAttributes.HydraSuppressEffectList);
			removedKeywordsAttribute = attributes.GetAttribute<Keywords[]>(HydraAttributes.HydraRemovedKeywords);
			solnerex.core.Finder.FindOrThrow(out archetypes);
		}

		/// <summary>
		/// Calls updateText before reading the flag that generateText sets.
		/// </summary>
		public bool HasAddedKeywords
		{
			get
			{
				updateText();
				return hasAddedKeywords;
			}
		}

		private HashSet<Keywords> removedKeywords
		{
			get
			{
				// Rebuilds only when the attribute version changes, leaving out blacklisted
				// keywords. A null value leaves the set empty.
				if(removedKeywordsVersion != removedKeywordsAttribute.Version)
				{
					removedKeywordsVersion = removedKeywordsAttribute.Version;
					_removedKeywords.Clear();
					if(removedKeywordsAttribute.Value != null)
					{
						foreach(var keyword in removedKeywordsAttribute.Value)
						{
							if (!HydraKeywordData.displayBlacklist.Contains(keyword))
							{
								_removedKeywords.Add(keyword);
							}
						}
					}
				}

				return _removedKeywords;
			}
		}

		private HashSet<Keywords> originalKeywords
		{
			get
			{
				// While archetypes are not loaded, the cached version is reset, so the set stays
				// empty and is rebuilt once they are loaded.
				if(!archetypes.Initialized)
				{
					archIDVersion = 0L;
				}

				if(archIDVersion != archAttribute.Version)
				{
					_originalKeywords.Clear();

					if(archetypes.Initialized)
					{
						archIDVersion = archAttribute.Version;

						ArchetypeComponent archetype;
						if(archAttribute.Value != null && archetypes.All.TryGetValue(archAttribute.Value,
							out archetype))
						{
							var keywordsAttr = archetype.GetAttribute<Keywords[]>(HydraAttributes.HydraKeywordList);
							if(keywordsAttr.Value != null)
							{
								foreach(var keyword in keywordsAttr.Value)
								{
									if (!HydraKeywordData.displayBlacklist.Contains(keyword))
									{
										_originalKeywords.Add(keyword);
									}
								}
							}
						}
						else
						{
							// A null ID or an unknown archetype logs a warning and leaves the set
							// empty. The version was already recorded, so the warning does not
							// repeat until the ID changes.
							Debug.LogWarningFormat(
								"Can't find original archetype {0} for entity when generating keyword text!",
								archAttribute.Value);
						}
					}
				}

				return _originalKeywords;
			}
		}

		private HashSet<SuppressEffects> suppressEffects
		{
			get
			{
				if(suppressFXVersion != suppressFXAttribute.Version)
				{
					_suppressEffects.Clear();

					if(suppressFXAttribute.Value != null)
					{
						foreach(var effect in suppressFXAttribute.Value)
						{
							_suppressEffects.Add(effect);
						}
					}

					suppressFXVersion = suppressFXAttribute.Version;
				}

				return _suppressEffects;
			}
		}

		private bool silenced
		{
			get
			{
				return suppressEffects.Contains(SuppressEffects.Silence);
			}
		}

		StringBuilder textBuilder = new StringBuilder();

		protected override string generateText()
		{
			// Every keyword in the collection starts as a candidate added keyword.
			addedKeywords.UnionWith(collection);
			
			if(!silenced)
			{
				// Unless silenced, readded is the current keywords that were also removed,
				// originals is the archetype keywords minus readded, and added is the current
				// keywords minus those originals. For example, archetype {A, B}, removed {B} and
				// current {A, B, C} give readded {B}, originals {A} and added {B, C}.
				readdedKeywords.UnionWith(collection);
				readdedKeywords.IntersectWith(removedKeywords);
				mutableOriginalKeywords.UnionWith(originalKeywords);
				mutableOriginalKeywords.ExceptWith(readdedKeywords);
				addedKeywords.ExceptWith(mutableOriginalKeywords);
			}

			addedKeywords.ExceptWith(displayBlacklist);

			string result = string.Empty;

			hasAddedKeywords = addedKeywords.Count > 0;
			bool hasOriginalKeywords = mutableOriginalKeywords.Count > 0 && (!silenced || !hasAddedKeywords);

			if(hasAddedKeywords || hasOriginalKeywords)
			{
				if(hasAddedKeywords)
				{
					textBuilder.Append(getKeywordLine(addedKeywords, addedKeywords.Count, addedKeywordStyle));
				}

				if(hasOriginalKeywords)
				{
					if(hasAddedKeywords)
					{
						// Added keywords come first, then the separator, then the original group.
						textBuilder.Append(SEPARATOR);
					}

					textBuilder.Append(getKeywordLine(mutableOriginalKeywords, mutableOriginalKeywords.Count, keywordStyle));
				}

				result = textBuilder.ToString();
			}

			// The builder and scratch sets are reset so the next call starts empty.
			textBuilder.Length = 0;
			addedKeywords.Clear();
			mutableOriginalKeywords.Clear();
			readdedKeywords.Clear();
			return result;
		}
		
		/// <summary>
		/// True for an original keyword that was removed and not added back. Such keywords stay in
		/// the original group and are shown greyed out. The answer depends on the scratch sets, so
		/// it reflects state only while generateText has them filled.
		/// </summary>
		private bool hasLostNativeKeyword(Keywords keyword)
		{
			return !silenced &&
				mutableOriginalKeywords.Contains(keyword) &&
				removedKeywords.Contains(keyword) &&
				!addedKeywords.Contains(keyword);
		}

		protected override string getTextForKeywordStringPair(Tuple<Keywords, string> pair)
		{
			if(hasLostNativeKeyword(pair.Item1))
			{
				return removedKeywordStyle.Wrap(pair.Item2);
			}

			return pair.Item2;
		}

		/// <summary>
		/// Includes the archetype registry version, so the text refreshes when archetypes load or
		/// change.
		/// </summary>
		public override ulong Version
		{
			get
			{
				return base.Version + archAttribute.Version + suppressFXAttribute.Version +
					removedKeywordsAttribute.Version + archetypes.Version;
			}
		}
	}
}
