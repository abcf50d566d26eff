/*
 * Shows the glossary dialog by building a composition with one OK button and a localized title,
 * then yielding a ShowDialog for the glossary dialog found through CommonDialogs.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;

using cardinal.src.ui.commands;


using System.Collections;

namespace cardinal.src.glossary {
	/// <summary>
	/// Shows the glossary dialog with a title and a single OK button.
	/// </summary>
	public class ShowGlossary : Command {
		protected override IEnumerator execute() {
			var data = new DataComposition();

			data.Add<DialogButtonsData>(new DialogButtonsData(true, new SimpleDialogButtonModel("common.dialog.ok", SimpleDialogButtonModel.Flavors.DEFAULT)));
			// The title key is wrapped in LocalizableText and cast to LocalizedString before it
			// becomes the dialog title.
			data.Add<DialogTitleData>(new DialogTitleData((LocalizedString)new LocalizableText("com.sylevia.hydra.data.glossary.title")));

			yield return new ShowDialog(CommonDialogs.Find().Glossary, data);
		}

	}
}
