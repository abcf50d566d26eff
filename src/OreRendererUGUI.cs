using UnityEngine;
using UnityEngine.UI;
using hydra.enums;


// This class displays an ore value as detailed useful for cost changes, on an optionally animated UnityEngine.UI.Text uGUI object.
//
[RequireComponent(typeof(Text))]
public class OreRendererUGUI : CurrencyRendererUGUI
{
	[SerializeField]
	private Image iconImage;

    protected override int getCurrencyName()
    {
		// Selects the soul gem currency for the base renderer.
		return CurrencyNames.SoulGems;
    }

	protected override void dirtyUpdate()
	{
		base.dirtyUpdate();
		// Icon is only ever turned on here, never hidden when the text empties.
		if (null != iconImage && false == string.IsNullOrEmpty(label.text))
		{
			iconImage.enabled = true;
		}
	}
}
