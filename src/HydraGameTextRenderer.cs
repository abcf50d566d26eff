/*
 * Copies the card's game text into the required text area on each change and clears it on Awake;
 * Awake is virtual so subclasses can add to the setup.
 */
using solnerex.core.render;
using UnityEngine;
using hydra.enums;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class HydraGameTextRenderer : VersionedSubscriber<CardGameText>
{
    private FreeTypePluginTextArea textArea;

    protected virtual void Awake()
    {
        textArea = GetComponent<FreeTypePluginTextArea>();
        textArea.Text = null;
    }

    protected override void dirtyUpdate()
    {
        textArea.Text = model.GameText;
    }
}
