using cardinal.adventure;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure.adventureMap {

/// <summary>
/// The rank popup of the arena map: when enabled it names the player's tier in the selected mode
/// and hides; SetMoz shows or hides it.
/// </summary>
class SetArenaRankLabel : MonoBehaviour {

    [SerializeField] private Text rankText;
    [SerializeField] private GameObject moz;

    public bool IsMozed { get; private set; }

    private void OnEnable()
    {
        var mode = AdventureProvider.Find().SelectedMode.Value;
        var tier = Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>().GetTier(mode);
        rankText.text = L.LT(string.Format("arena.arenaranks.name.{0}", tier));
        SetMoz(false);
    }

    public void SetMoz(bool mozed)
    {
        IsMozed = mozed;
        moz.SetActive(mozed);
    }
}
}
