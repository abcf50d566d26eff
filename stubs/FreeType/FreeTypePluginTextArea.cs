// Stand-in for the FreeType text plug-in's text area: keeps its text, colour and visibility;
// draws nothing.
using UnityEngine;

public class FreeTypePluginTextArea : MonoBehaviour
{
    public string Text { get; set; }

    public Color InitialColor { get; set; }

    public bool Show { get; set; } = true;

    /// <summary>
    /// Nothing is drawn, so no text runs past the area.
    /// </summary>
    public bool GetTextWillOverflow(string text)
    {
        return false;
    }

    /// <summary>
    /// The name of the font the text is set in.
    /// </summary>
    public string fontFamily { get; set; }
}
