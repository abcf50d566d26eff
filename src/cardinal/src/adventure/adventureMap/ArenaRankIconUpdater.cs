using System.Collections;
using cardinal.adventure;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap {
/// <summary>
/// Shows the rank token of the player's current tier in the selected arena mode; tokens are in
/// tier order.
/// </summary>
internal class ArenaRankIconUpdater : MonoBehaviour {
    [SerializeField] private GameObject[] rankTokens;

    public IEnumerator UpdateActiveTokenCoroutine(bool animate)
    {
        var mode = AdventureProvider.Find().SelectedMode.Value;
        var tier = (int)Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>().GetTier(mode);
        for (int i = 0; i < rankTokens.Length; i++)
        {
            rankTokens[i].SetActive(i == tier);
        }
        yield break;
    }
}
}
