/*
 * Extends the attribute-as-string display of a cost with a font and color chosen from the cost
 * attribute's modification state, and shows 0 when the cost value is null.
 */
using solnerex.core.attributes;
using UnityEngine;
using hydra.enums;

public class HydraCostRenderer : AttributeAsString<HydraCost>
{
    [SerializeField] private string normalFont;
    [SerializeField] private string modUpFont;
    [SerializeField] private string modDownFont;

    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color modUpColor = Color.black;
    [SerializeField] private Color modDownColor = Color.black;

    protected override void Awake()
    {
        base.Awake();
        // The normal style is set up front so the text looks right before the first dirtyUpdate.
        textArea.fontFamily = normalFont;
        textArea.InitialColor = normalColor;
        
    }

    protected override void dirtyUpdate()
    {
        base.dirtyUpdate();

        // ModUpDown is shown like ModUp, and ModDownUp like ModDown.
        switch (AttributeColorer.GetState(model.Attribute))
        {
            case AttributeColorer.State.ModUp:
            case AttributeColorer.State.ModUpDown:
                textArea.fontFamily = modUpFont;
                textArea.InitialColor = modUpColor;
                break;
            case AttributeColorer.State.ModDown:
            case AttributeColorer.State.ModDownUp:
                textArea.fontFamily = modDownFont;
                textArea.InitialColor = modDownColor;
                break;
            default:
                textArea.fontFamily = normalFont;
                textArea.InitialColor = normalColor;
                break;
        }

        // Dead query cards will have a 'null' cost. These cards should be displayed as 0 cost
        if (model.Value == null) textArea.Text = "0";
        

    }
}
