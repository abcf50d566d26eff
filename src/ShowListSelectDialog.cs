/*
 * Command that shows a list-selection dialog and, after it closes, clears the chosen item unless
 * OK was the button clicked. The static CreateData overloads build the DataComposition it needs: a
 * title, the buttons (cancel before OK when both exist), a ListSelectData joining the list, OK
 * button and initial selection, and the caller's DialogReturnData. The constructor reads
 * ListSelectData from that composition at once, so data must come from CreateData or carry the
 * same parts.
 */
using System;
using cardinal.src.dialogs;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using cardinal.src.ui;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core;

public class ShowListSelectDialog : Command
{
	private readonly Dialog prefab;
	private readonly DataComposition data;

	private readonly ListSelectData list;

	public ShowListSelectDialog(Dialog prefab, DataComposition data)
	{
		this.prefab = prefab;
		this.data = data;

		list = data.GetOne<ListSelectData>();
	}

	protected override IEnumerator execute()
	{
		CommandExecutor exec = Finder.FindOrThrow<CommandExecutor>();
		ShowDialog showDialog = new ShowDialog(prefab, data);
		exec.Execute(showDialog);

		// ShowDialog runs through the executor while this coroutine yields one frame at a time
		// until it reports Completed.
		while(!showDialog.Completed)
		{
			yield return null;
		}

		if(list.SelectedItem != null)
		{
			DialogButtonsData buttons = data.GetOne<DialogButtonsData>();
			DialogReturnData result = data.GetOne<DialogReturnData>();
			// Any outcome other than OK's position counts as cancel; e.g. with cancel at 0 and OK
			// at 1, a click on 0 clears the selection.
			if(result.ClickedButtonIndex != buttons.Buttons.IndexOf(list.OKButton))
			{
				list.SetSelection(null);
			}
		}
	}

	public static DataComposition CreateData(LocalizedString title, IVersionedList list, object selectedItem, DialogReturnData result, LocalizedString okLabel)
	{
		if(okLabel == null) { throw new ArgumentNullException(); }
		return CreateData(title, list, selectedItem, result, new SimpleDialogButtonModel(okLabel, SimpleDialogButtonModel.Flavors.DEFAULT, true));
	}

	public static DataComposition CreateData(LocalizedString title, IVersionedList list, object selectedItem, DialogReturnData result, LocalizedString okLabel, LocalizedString cancelLabel)
	{
		if(okLabel == null) { throw new ArgumentNullException(); }
		// A null cancel label yields no cancel button, so the dialog shows OK alone.
		SimpleDialogButtonModel cancel = cancelLabel != null ? new SimpleDialogButtonModel(cancelLabel, SimpleDialogButtonModel.Flavors.DEFAULT, true) : null;
		return CreateData(title, list, selectedItem, result, new SimpleDialogButtonModel(okLabel, SimpleDialogButtonModel.Flavors.DEFAULT, true), cancel);
	}

	public static DataComposition CreateData(LocalizedString title, IVersionedList list, object selectedItem, DialogReturnData result, SimpleDialogButtonModel okButton)
	{
		return CreateData(title, list, selectedItem, result, okButton, null);
	}

	public static DataComposition CreateData(LocalizedString title, IVersionedList list, object selectedItem, DialogReturnData returnData, SimpleDialogButtonModel okButton, SimpleDialogButtonModel cancelButton)
	{
		if(title == null || list == null || returnData == null || okButton == null) { throw new ArgumentNullException(); }
		// The OK button is always created disabled.
		okButton.Enabled = false;
	
		DialogButtonsData buttons;
		if(cancelButton == null)
		{
			buttons = new DialogButtonsData(
				okButton
				);
		}
		else
		{
			buttons = new DialogButtonsData(
				cancelButton,
				okButton
				);
		}

		DataComposition composition = new DataComposition();
		composition.Add(new DialogTitleData(title));
		composition.Add(buttons);
		composition.Add(new ListSelectData(list, okButton, selectedItem));
		composition.Add(returnData);
		return composition;
	}

	public object SelectedData { get { return list.SelectedItem; } }
}
