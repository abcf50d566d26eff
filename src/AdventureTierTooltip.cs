/*
 * Fills the required StringTooltipSource with a localization key that describes the player's arena
 * rank. Start reads ArenaTierData from the account and picks a helper by adventure mode: Quest
 * uses the PvE rank and Conquest uses the PvP rank. Each helper maps the rank to a key through a
 * switch. Hero and Champion get keys specific to the mode, GrandChampion shares one key across
 * both modes, and every other tier falls through to a common "other" key. The key string itself is
 * what gets assigned; no localization lookup happens here.
 */
using cardinal.adventure;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

/// <summary>
/// The attribute guarantees that the GetComponent call in Start finds a StringTooltipSource on the
/// same GameObject.
/// </summary>
[RequireComponent(typeof(StringTooltipSource))]
class AdventureTierTooltip : MonoBehaviour
{
    void Start()
    {
        // Sets the rank tooltip once at Start from the account's tier data; modes other than
        // Quest and Conquest leave the tooltip unchanged.
        var arenaTierData = Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>();

        AdventureProvider adv = AdventureProvider.Find();

        StringTooltipSource tooltip = GetComponent<StringTooltipSource>();
        if(adv.SelectedMode.Value == AdventureModes.Quest)
        {
            tooltip.TooltipString = getPvERankTooltip(arenaTierData);
        }
        else if(adv.SelectedMode.Value == AdventureModes.Conquest)
        {
            tooltip.TooltipString = getPvPRankTooltip(arenaTierData);
        }
    }

    /// <summary>
    /// Maps the PvE rank to a "Solo" key for Hero and Champion. Any tier without its own case, such
    /// as a lower rank, returns the shared "other" key.
    /// </summary>
    private string getPvERankTooltip(ArenaTierData tierData)
    {
        string locKey = string.Empty;
        switch(tierData.PvERank)
        {
            case hydra.enums.ArenaTiers.Hero:
                locKey = "arena.arenaranks.tooltip.HeroSolo";
            break;
            case hydra.enums.ArenaTiers.Champion:
                locKey = "arena.arenaranks.tooltip.ChampionSolo";
            break;
            case hydra.enums.ArenaTiers.GrandChampion:
                locKey = "arena.arenaranks.tooltip.grandchampion";
            break;
            default:
                locKey = "arena.arenaranks.tooltip.other";
            break;
        }
        return locKey;
    }

    /// <summary>
    /// Mirrors the PvE mapping but reads PvPRank and uses "Versus" keys for Hero and Champion.
    /// </summary>
    private string getPvPRankTooltip(ArenaTierData tierData)
    {
        string locKey = string.Empty;
        switch(tierData.PvPRank)
        {
            case hydra.enums.ArenaTiers.Hero:
                locKey = "arena.arenaranks.tooltip.HeroVersus";
            break;
            case hydra.enums.ArenaTiers.Champion:
                locKey = "arena.arenaranks.tooltip.ChampionVersus";
            break;
            case hydra.enums.ArenaTiers.GrandChampion:
                locKey = "arena.arenaranks.tooltip.grandchampion";
            break;
            default:
                locKey = "arena.arenaranks.tooltip.other";
            break;
        }
        return locKey;
    }
}
