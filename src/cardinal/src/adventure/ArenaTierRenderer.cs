/*
 * Sets a rank label once at Start: the selected mode picks a tier from the viewed-scene cache,
 * which becomes a localization key, or the label is blanked when that tier is null. A separate
 * helper maps the account's current tier for a given mode to an underscore-joined rank name. The
 * cache and mode fields are filled only in Start.
 */
using cardinal.adventure;
using cardinal.src.account;
using cardinal.src.adventure.adventureMap;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure {

/// <summary>
/// Shows the cached rank name for the selected mode; Quest uses the PvE tier, other modes the
/// PvP tier.
/// </summary>
class ArenaTierRenderer : MonoBehaviour {

    [SerializeField] private Text rankText;

    private ArenaViewedSceneCache cache;
    private AdventureModes mode;

    private void Start()
    {
        AdventureProvider adv = AdventureProvider.Find();
        mode = (AdventureModes)adv.SelectedMode;

        cache = Finder.FindOrThrow<ArenaViewedSceneCache>();

        hydra.enums.ArenaTiers? viewedTier = mode == AdventureModes.Quest ? cache.PveTier : cache.PvpTier;
        // A nullable enum formats by its name, so a cached Hero tier gives the key
        // "arena.arenaranks.name.Hero".
        if(viewedTier != null)
        {
            // Unlike the rank-up label this uses the tier as it is, without adding one.
            rankText.text = L.LT( string.Format("arena.arenaranks.name.{0}", viewedTier));
        }
        else
        {
            rankText.text = string.Empty;
        }
    }

    /// <summary>
    /// Reads the tier from the account's live ArenaTierData through GetTier, not from the cache,
    /// and returns an underscore-joined name, e.g. GrandChampion gives "Grand_Champion".
    /// </summary>
    private string getNewRankSuffix(AdventureModes mode)
    {
        // Any tier not listed below keeps the "Pit_Dog" default.
        string rankText = "Pit_Dog";
        ArenaTierData data = Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>();
        switch(data.GetTier(mode))
        {
            case hydra.enums.ArenaTiers.Bloodletter:
            rankText = "Bloodletter";
            break;
            case hydra.enums.ArenaTiers.Brawler:
            rankText = "Brawler";
            break;
            case hydra.enums.ArenaTiers.Champion:
            rankText = "Champion";
            break;
            case hydra.enums.ArenaTiers.Gladiator:
            rankText = "Gladiator";
            break;
            case hydra.enums.ArenaTiers.GrandChampion:
            rankText = "Grand_Champion";
            break;
            case hydra.enums.ArenaTiers.Hero:
            rankText = "Hero";
            break;
            case hydra.enums.ArenaTiers.Myrmidon:
            rankText = "Myrmidon";
            break;
            case hydra.enums.ArenaTiers.PitDog:
            rankText = "Pit_Dog";
            break;
            case hydra.enums.ArenaTiers.Warrior:
            rankText = "Warrior";
            break;
        }

        return rankText;
    }
}
}
