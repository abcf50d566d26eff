/*
 * Reads a guild's point total from a string-keyed map held in an attribute, keyed by the guild
 * enum's name, and adds the attribute's version to this component's version.
 */
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.enums;

public class AccountGuildData : VersionedDataComponent
{
    private readonly IAttribute<Dictionary<string, int>> guildPointsMap;

    public AccountGuildData(IAttribute<Dictionary<string, int>> guildPointsMap)
    {
        this.guildPointsMap = guildPointsMap;
    }

    public int GetGuildPoints(Guilds guild)
    {
        // A null map or a missing guild key both give 0.
        return guildPointsMap.Value == null ? 0 : guildPointsMap.Value.TryGetValue( guild.ToString(), out var points ) ? points : 0;
    }

    public override ulong Version => base.Version + guildPointsMap.Version;
}
