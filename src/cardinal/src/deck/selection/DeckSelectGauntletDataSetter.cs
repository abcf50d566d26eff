/*
 * Fills the gauntlet title and description once, in Start, from the tournament selected in the
 * async tournament provider. The title falls back to the tournament's Name when its display text
 * is empty. The description uses one of two localized strings, chosen by whether the run allows
 * deck switching. With no selected tournament, both texts stay unchanged.
 */
using solnerex.core.asynctournament;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deck.selection
{
    public class DeckSelectGauntletDataSetter : MonoBehaviour
    {
        [SerializeField]
        private Text GauntletTitle;

        [SerializeField]
        private Text Description;

        private void Start()
        {
            AsyncTournamentsProvider provider = AsyncTournamentsProvider.Find();
            AsyncTournamentDefinition tournament = provider.SelectedTournament;
            if (tournament != null)
            {
                GauntletTitle.text = tournament.Title.DisplayText;
                if (CollectionUtil.IsEmpty(GauntletTitle.text))
                {
                    GauntletTitle.text = tournament.Name;
                }
                if (tournament.Run.AllowDeckSwitching)
                {
                    Description.text = L.LT("deck.select.gauntlet.allows_deck_switching");
                }
                else
                {
                    Description.text = L.LT("deck.select.gauntlet.no_deck_switching");
                }
            }
        }
    }
}
