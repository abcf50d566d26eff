/*
 * Plain data class pairing an archetype GUID with its read-only attributes.
 */
using System;
using solnerex.core.attributes;
using JsonFx.Json;

public class Product
{
    [JsonName("archetypeID")]
    public Guid ArchetypeID;

    [JsonName("attributes")]
    public ReadOnlyAttributes Attributes;
}
