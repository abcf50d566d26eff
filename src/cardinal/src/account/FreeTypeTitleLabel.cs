/*
 * Writes the subscribed TitleData's LocalizedTitle into a FreeType text area, either as is or
 * inserted into a format pattern.
 */
using UnityEngine;

namespace cardinal.src.account
{
    public class FreeTypeTitleLabel
        : VersionedSubscriber<TitleData>
    {

        [SerializeField] private FreeTypePluginTextArea text;
        [SerializeField] private string formatting = string.Empty;


        protected override void dirtyUpdate()
        {
            if (string.IsNullOrEmpty(formatting))
            {
                text.Text = model.LocalizedTitle;
            }
            else
            {
                // The formatting value goes through L.LT first, and the {0} placeholder in the
                // result receives the title.
                text.Text = string.Format(L.LT(formatting), model.LocalizedTitle);
            }
        }

    }

}
