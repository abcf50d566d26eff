/*
 * Currency label bound to gold; the loading and redraw logic is inherited.
 */
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class GoldRendererUGUI : CurrencyRendererUGUI
{
	protected override int getCurrencyName()
	{
		return CurrencyNames.Gold;
	}
}
