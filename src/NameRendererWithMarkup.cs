/*
 * Whenever the renderer is dirty, replaces the required text area's text with the model's name
 * after the model applies a green and a magenta color-tag format.
 */
using cardinal.data;
using solnerex.core.data;
using UnityEngine;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class NameRendererWithMarkup : NameDataRenderer
{
    private const string MOD_UP_MARKUP = "<color=00FF00>{0}</color>";
    private const string MOD_DOWN_MARKUP = "<color=EA00EA>{0}</color>";

    protected override void dirtyUpdate()
    {
        textArea.Text = model.ApplyMarkup(new NameMarkup.MarkupData(model.Name, MOD_UP_MARKUP, MOD_DOWN_MARKUP));
    }
}
