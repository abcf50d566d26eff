using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using UnityEngine;

namespace cardinal.src.ui.presenters.buttons
{
    /// <summary>
    /// Presents the "about" dialog of a pack, titled by the pack's localization key.
    /// </summary>
    public static class AboutPresenter
    {
        public static Coroutine ShowPack(string packKey, IDialog dialog)
        {
            return CommandUtil.Execute(new ShowDialog(dialog, new DataComposition(new DialogTitleData(new LocalizedString(packKey)))));
        }
    }
}
