/*
 * Shows the child GameObject only while the TutorialHighlight flag is set, keeping it hidden from
 * Awake until the first dirty update.
 */
using UnityEngine;

public class TutorialHighlightIndicatorRenderer : VersionedSubscriber<
    cardinal.match.selection.MatchIndicatorData
>
{
    [SerializeField] GameObject child = null;

    void Awake()
    {
        child.SetActive(false);
    }

    protected override void dirtyUpdate()
    {
        child.SetActive(
            model.Indicators.IsSet(
                cardinal.match.flags.MatchIndicators.TutorialHighlight
            )
        );
    }
}
