/*
 * Writes the localized text of its subscribed LocalizableTextComponent into the sibling Text on
 * each model change; modelChanged uses the Text cached in start, so it must not run before start.
 */
using cardinal.data.components;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui 
{
    [RequireComponent(typeof(Text))]
    public class LocalizableTextRenderer : Subscriber<LocalizableTextComponent>
    {
        Text textComponent;

        protected override void start ()
        {
            textComponent = GetComponent<Text> ();
        }

        protected override void modelChanged ()
        {
            textComponent.text = model.LocalizedText;
        }
    }
}
