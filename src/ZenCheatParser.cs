/*
 * Resolves cheat arguments into archetype ids and looks up the current game id. An argument is
 * taken as an id if it is a GUID, and otherwise as a case-insensitive substring of an archetype's
 * name. The first match in dictionary order wins, and no match yields an empty string. Archetypes
 * is found lazily on the first parse.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.cheats;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.match;
using zen.match;

public class ZenCheatParser : ICheatParser
{
	private Archetypes archetypes;

	public string ParseArchetypeIDParam(string input, IEnumerable<Tuple<CheatArgumentDefinition, string>> args)
	{
		if (archetypes == null)
		{
			Finder.FindOrThrow(out archetypes);
		}

		ArchetypeID archId;
		if (tryParseArchetypeId(input, out archId))
		{
			return archId.ToString();
		}
		else if (tryParseArchetypeName(input, out archId))
		{
			return archId.ToString();
		}
		else
		{
			return string.Empty;
		}
	}

	private bool tryParseArchetypeId(string cheatInput, out ArchetypeID archID)
	{
		bool returnValue = false;
		if (ConvertUtil.IsGuid(cheatInput))
		{
			// A GUID string is accepted without checking that such an archetype exists.
			archID = new ArchetypeID(cheatInput);
			returnValue = true;
		}
		else
		{
			archID = null;
		}
		return returnValue;
	}

	private bool tryParseArchetypeName(string cheatInput, out ArchetypeID archId)
	{
		archId = null;

		bool hasParsedArchetype = false;
		// Empty input is skipped because every name contains the empty string and would match.
		if (cheatInput.Length > 0)
		{
			ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> archetypeDictionary = archetypes.All;
			foreach (KeyValuePair<ArchetypeID, ArchetypeComponent> archetype in archetypeDictionary)
			{
				// The key comes from archetypes.All, so this check fails only while archetypes is
				// not initialized.
				if (validateArchetype(archetype.Key))
				{
					string name = archetype.Value.GetOne<NameData>().Name;
					if (!string.IsNullOrEmpty(name))
					{
						name = name.ToLower();
					}

					bool hasMatch = false;
					string loweredInput = cheatInput.ToLower();
					
					if (!string.IsNullOrEmpty(name))
					{
						if (name.Contains(loweredInput))
						{
							hasMatch = true;
						}
					}

					if (hasMatch)
					{
						hasParsedArchetype = true;
						archId = archetype.Key;
						break;
					}
				}
			}
		}
		return hasParsedArchetype;
	}

	private bool validateArchetype(ArchetypeID id)
	{
		ArchetypeComponent archetypeComponent;
		return archetypes.Initialized && archetypes.All.TryGetValue(id, out archetypeComponent);
	}

	public GameID GetGameID()
	{
		ZenMatchData matchData;
		Finder.FindOrThrow(out matchData);

		return matchData.GameID;
	}
}
