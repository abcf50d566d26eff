/*
 * Shows the card type data's DisplayString in the required text area, and clears the text on Awake
 * so nothing stale appears before the first update.
 */
using solnerex.core.render;
using UnityEngine;
using hydra.enums;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class CardTypesRender : VersionedSubscriber<HydraCardTypeData>
{
    private FreeTypePluginTextArea label;

    private void Awake()
    {
        label = GetComponent<FreeTypePluginTextArea>();
        label.Text = null;
    }

    protected override void dirtyUpdate()
    {
        label.Text = model.DisplayString;
    }
}
