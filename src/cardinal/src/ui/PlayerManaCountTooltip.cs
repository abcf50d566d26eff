/*
 * Sets the sibling tooltip source's text once in Start to a localized string. The key depends on
 * whether this tooltip is for player one or the opponent.
 */
using UnityEngine;
using solnerex.core.ui.ugui.tooltips;


namespace cardinal.src.ui {
	[RequireComponent(typeof(StringTooltipSource))]
	public class PlayerManaCountTooltip : MonoBehaviour {
		[SerializeField] bool isPlayer1 = true;

		void Start () {
		    var tooltipSource = GetComponent<StringTooltipSource>();
			string message = isPlayer1 ? "match.tooltip.playerPower" : "match.tooltip.opponentPower";
		    tooltipSource.TooltipString = L.LT(message);
		}
	
	}	
}
