/*
 * Handles dialog button clicks that bubble up to this dialog. It stops the event, records the
 * clicked button index in the DialogReturnData model, and closes the dialog.
 */
using System;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.events;
using UnityEngine;

namespace cardinal.src.dialogs
{
	[RequireComponent(typeof(FlatDialog))]
	public class DialogReturnController : Subscriber<DialogReturnData>
	{
		private IDialog dialog;

		protected override void start()
		{
			dialog = GetComponent<FlatDialog>();
			transform.AddListener<DialogButtonRender.Clicked>(handleButtonClick);
		}

		protected override void onDestroy()
		{
			transform.RemoveListener<DialogButtonRender.Clicked>(handleButtonClick);
		}

		private void handleButtonClick(DialogButtonRender.Clicked evt)
		{
			evt.StopBubbling();
			// Clicks while the dialog is closing or closed are ignored, so the first recorded
			// index is not overwritten.
			if (dialog.State == DialogState.Open || dialog.State == DialogState.Opening)
			{
				if (model != null)
				{
					model.ClickedButtonIndex = evt.Button.Index;
				}
				dialog.Close();
			}
		}
	}
}
