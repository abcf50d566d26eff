/*
 * Shows the model's display text in the required Text component on the same object, and rewrites
 * the label each time the model reports a change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LayoftheLandTextRender : Subscriber<LaneRulesData>
{
    private Text label;

    public LayoftheLandTextRender()
    {
    }

    private void Awake()
    {
        label = GetComponent<Text>();
    }

    protected override void modelChanged()
    {
        base.modelChanged();
        label.text = model.Text.DisplayText;
    }
}
