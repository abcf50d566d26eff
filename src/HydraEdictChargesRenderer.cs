/*
 * Unity view that shows the charge label only while the subscribed model has a positive charge
 * count and is chargeable; it starts hidden with an empty label, and the label text is rewritten
 * only while shown.
 */
using solnerex.core.data;
using solnerex.core.logging;
using UnityEngine;

using FreeTypePlugin_Type = FreeTypePluginTextArea;
using cardinal.src.edicts;

public class HydraEdictChargesRenderer : VersionedSubscriber<EntityEdictCharges>
{
    [SerializeField] private GameObject rootObject;
    [SerializeField] private FreeTypePlugin_Type countLabel;

    private void Awake()
    {
        countLabel.Text = null;
        rootObject.SetActive(false);
    }

    protected override void dirtyUpdate()
    {
        var showMe = model.Charges > 0 && model.Chargeable;
        if (showMe)
        {
            countLabel.Text = model.Charges.ToString();
        }
        rootObject.SetActive(showMe);
    }
}
