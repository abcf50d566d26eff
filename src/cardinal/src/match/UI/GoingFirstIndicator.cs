/*
 * Shows or hides an indicator once, in Awake, according to whether the playmat's current turn
 * player is the side this component is set up for.
 */
using cardinal.data;
using solnerex.core.attributes;
using solnerex.core.data.providers;
using hydra.attributes;
using UnityEngine;
using solnerex.core.account;
using solnerex.core.match;

namespace cardinal.src.match.UI
{
    internal class GoingFirstIndicator : MonoBehaviour
    {
        [SerializeField] bool isPlayerOne;
        [SerializeField] GameObject playerOneIndicator;

        public void Awake()
        {
            HydraMatchData hydraMatchData = DataProvider.Get<HydraMatchData>();
            ReadOnlyAttributes playmatAttributes = hydraMatchData.Entities.Playmat;

            AccountID currentAccountID = playmatAttributes.GetAttribute<AccountID>(HydraAttributes.HydraCurrentTurnPlayer).Value;

            // For example, with isPlayerOne false the indicator is shown only when the current
            // turn account equals Player2's. Any other account, including Player1's, hides it.
            playerOneIndicator.SetActive((currentAccountID == hydraMatchData.Player1AccountID && isPlayerOne) || (currentAccountID == hydraMatchData.Player2AccountID && !isPlayerOne));
        }
    }
}
