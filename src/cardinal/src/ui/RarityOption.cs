/*
 * Draws one dropdown row for a rarity. Awake clears the label and hides the icon until init
 * receives a value. Init then shows the icon and sets a localized label.
 */
using solnerex.core.ui.ugui;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using cardinal.util;

namespace cardinal.src.ui {
  internal class RarityOption : ComboBoxNode<Rarities>
  {
    [SerializeField] private Text label = null;
    [SerializeField] private cardinal.ui.RarityIconRenderer icon = null;

    protected override void Awake()
    {
      base.Awake();
      label.text = string.Empty;
      icon.gameObject.SetActive(false);
    }

    protected override void init(Rarities datum)
    {
      icon.gameObject.SetActive(true);
      icon.Model = datum;

      // Invalid uses the "All" localization key in place of its own enum name.
      if (datum == Rarities.Invalid)
        label.text = L.LT("enum.hydra.enums.Rarities.All");
      else
        label.text = EnumUtil.LocalizeValue<Rarities>(datum);
    }
  }
}
