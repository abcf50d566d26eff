/*
 * Shows a selection indicator for a match object by reading the Selected flag on its
 * MatchIndicatorData model and driving an Animation child and that child's Renderer. Dirty updates
 * play the clip with a sound when the flag turns on and reset and hide it when the flag turns off.
 * When the model is replaced, or the component is enabled while the flag is already set, jumpToEnd
 * shows the indicator without the sound. The selected field records what is shown so repeated
 * updates act only on changes.
 */
using UnityEngine;

public class SelectedIndicatorRenderer : VersionedSubscriber<
    cardinal.match.selection.MatchIndicatorData
>
{
    [SerializeField] Animation child;

    Renderer childRenderer;
    bool selected;

    void Awake()
    {
        // The child GameObject stays active; the indicator is shown and hidden through its
        // Renderer instead.
        child.gameObject.SetActive(true);

        childRenderer = child.GetComponent<Renderer>();
        // The Renderer is optional, so every show and hide checks it for null.
        if (childRenderer != null)
        {
            childRenderer.enabled = false;
        }

        // Starts in the unselected state, so the selected field and the hidden renderer agree
        // before the first update.
        stopIndicator();
    }

    protected override void modelChanged()
    {
        base.modelChanged();

        if (model.Indicators.IsSet(cardinal.match.flags.MatchIndicators.Selected))
        {
            jumpToEnd();
        }
    }

    protected override void onEnable()
    {
        // The model can still be null when the component is enabled, so it is checked before its
        // flags are read.
        if (model != null && model.Indicators.IsSet(cardinal.match.flags.MatchIndicators.Selected))
        {
            jumpToEnd();
        }

        base.onEnable();
    }

    protected override void dirtyUpdate()
    {
        var show = model.Indicators.IsSet(cardinal.match.flags.MatchIndicators.Selected);
        // Comparing with the selected field makes the sound play only when the flag turns on, not
        // on every dirty update.
        if (show != selected)
        {
            if (show)
            {
                playIndicator();
            }
            else
            {
                stopIndicator();
            }
        }
    }

    void jumpToEnd()
    {
        AnimationUtil.Reset(child, child.clip, true);
        if (childRenderer != null)
        {
            childRenderer.enabled = true;
        }
        selected = true;
    }

    void playIndicator()
    {
        AudioController.Play("Mulligan_select");

        AnimationUtil.Play(child, child.clip, false);
        if (childRenderer != null)
        {
            childRenderer.enabled = true;
        }
        selected = true;
    }

    void stopIndicator()
    {
        AnimationUtil.Reset(child, child.clip, false);
        if (childRenderer != null)
        {
            childRenderer.enabled = false;
        }
        selected = false;
    }
}
