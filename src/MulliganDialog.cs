/*
 * Shows, hides and collapses a mulligan dialog from a MulliganModel. Start waits for the match
 * data to initialize, then takes its Mulligan model and hooks the toggle. Update keeps the tooltip
 * in step every frame. It redraws root and shield visibility only when the model's Version
 * changes. Flipping the toggle swaps the arrow icons and runs a MulliganToggle command with the
 * toggle locked until it finishes.
 */
using solnerex.core.ui.ugui.tooltips;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MulliganDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private Toggle openCloseToggle;
    [SerializeField]
    private GameObject shield;
    [SerializeField]
    private StringTooltipSource tooltip;
    [SerializeField]
    private GameObject downArrow;
    [SerializeField]
    private GameObject upArrow;
    [SerializeField]
    private string upTooltip = "playmat.redraw.toggle.closed.label";
    [SerializeField]
    private string downTooltip = "playmat.redraw.toggle.open.label";

    /// <summary>
    /// Start sets isOn after adding the listener, so handleToggle can fire during setup; this flag
    /// stays false then, so only the arrows change and no toggle command runs.
    /// </summary>
    private bool started;

    private MulliganModel model;
    /// <summary>
    /// Last model version applied; it starts at 0, so the root stays hidden as set in Awake until
    /// the model reports a different version.
    /// </summary>
    private ulong cached;

    private void Awake()
    {
        root.SetActive(false);
    }

    private void handleToggle(bool toggled)
    {
        if (model != null && model.Active)
        {
            downArrow.SetActive(!toggled);
            upArrow.SetActive(toggled);

            if (started)
            {
                StartCoroutine(toggle());
            }
        }
    }

    private IEnumerator Start()
    {
        var match = solnerex.core.data.providers.DataProvider.Get<HydraMatchData>();

        while (!match.Initialized)
        {
            yield return null;
        }
        model = match.Mulligan;
        openCloseToggle.onValueChanged.AddListener(handleToggle);
        openCloseToggle.isOn = model.Minimized;
        started = true;
    }

    private IEnumerator toggle()
    {
        // Locked while the command runs, so a second click cannot start another toggle until this
        // one finishes.
        openCloseToggle.interactable = false;
        MulliganToggle toggleCommand = new MulliganToggle();
        while (toggleCommand.MoveNext()) yield return toggleCommand.Current;
        openCloseToggle.interactable = true;
    }

    private void Update()
    {
        if (model != null)
        {
            var expectedTooltip = model.Minimized ? downTooltip : upTooltip;
            // Assigned only when it differs, even though it is checked every frame.
            if (tooltip.TooltipString != expectedTooltip) tooltip.TooltipString = expectedTooltip;
            if (cached != model.Version)
            {
                cached = model.Version;
                dirtyUpdate();
            }
        }
    }

    private void dirtyUpdate()
    {
        root.SetActive(model.ShowDialog);
        // The shield shows only while the dialog is shown and not minimized.
        shield.SetActive(model.ShowDialog && !model.Minimized);
    }
}
