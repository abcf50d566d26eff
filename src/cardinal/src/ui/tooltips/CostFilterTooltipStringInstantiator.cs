/*
 * At Awake, adds a localized string tooltip to each direct child whose name contains "Cost",
 * building the key from the serialized prefix followed by the digits in the name.
 */
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using System;

namespace cardinal.src.ui.tooltips {
	class CostFilterTooltipStringInstantiator : MonoBehaviour {
		static char[] numbers = new char[] {
			'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'
		};

		[SerializeField] string localizeString;

		void Awake() {
			for(int i = 0; i < this.gameObject.transform.childCount; i++) {
				var child = this.gameObject.transform.GetChild(i).gameObject;

				if(child.name.Contains("Cost")) {
					var startNumbers = child.name.IndexOfAny(numbers);
					// The span runs from the first digit to the last, so a child named Cost10
					// yields "10" and the key becomes localizeString + "10".
					var lengthNumbers = child.name.LastIndexOfAny(numbers) - startNumbers + 1;
					var numberSubstring = child.name.Substring(startNumbers, lengthNumbers);
					var tt = child.AddComponent<StringTooltipSource>();
					tt.TooltipString = L.LT(this.localizeString + numberSubstring);
				}
			}
		}
	}
}
