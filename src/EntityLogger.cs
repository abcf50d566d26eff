/*
 * Static hooks that take entity IDs, entity components or sequence names; the methods shown keep
 * no state, so NameFor yields null for every ID and callers must allow for that.
 */
using UnityEngine;
using cardinal;
using solnerex.core.match;
using solnerex.core.logging;
using solnerex.core.attributes;

public static class EntityLogger
{
	public static void AddEntity(EntityID entityID, EntityID parentID)
	{
		
	}

	public static void IntroduceEntity(EntityComponent entity, IHasAttributes attributes)
	{
		
	}

	public static void MoveEntity(EntityID entityID, EntityID destinationID)
	{
		
	}

	public static string NameFor(EntityID entityID)
	{
		return null;
	}

	public static void LogSequence(string sequenceName)
	{
		
	}

	public static void LogPlayHistory(EntityComponent entity)
	{
		
	}
}
