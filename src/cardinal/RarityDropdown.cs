/*
 * Fills a dropdown of Rarities values at runtime with Invalid followed by Common through Epic. The
 * base combo box builds one row per item from optionPrefab, and this object acts as its own
 * selected-value view, passing the model on to selectedIcon.
 */
using solnerex.core.data;
using solnerex.core.ui.ugui;
using hydra.enums;
using UnityEngine;

namespace cardinal { 
  public class RarityDropdown : TypedComboBox<Rarities>, IView<Rarities>, IGameObject {
    [SerializeField] private src.ui.RarityOption optionPrefab = null;
    [SerializeField] private ui.RarityIconRenderer selectedIcon = null;

    protected override void Awake()
    {
      base.Awake();

      if (Application.isPlaying)
      {
        ClearItems();
        // Invalid goes first, and the option rows label it with the "All" text.
        AddItem(Rarities.Invalid);
        AddItem(Rarities.Common);
        AddItem(Rarities.Uncommon);
        AddItem(Rarities.Rare);
        AddItem(Rarities.Epic);
      }
    }

    GameObject IGameObject.gameObject { get => gameObject; }
    Transform IGameObject.transform { get => transform; }

    protected override ComboBoxNode<Rarities> nodePrefab { get => optionPrefab; }
    protected override IView<Rarities> selectedRenderer { get => this; }

    /// <summary>
    /// Reading and writing the selection goes through selectedIcon.Model, so the shown icon holds
    /// the current value.
    /// </summary>
    Rarities IView<Rarities>.Model { get => selectedIcon.Model; set { selectedIcon.Model = value; } }
  }
}
