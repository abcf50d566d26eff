/*
 * Shows queued alerts one at a time as message dialogs. Start fetches the alert queue and session
 * provider, and each disconnect whose reason is not LoggedIn becomes a DisconnectAlert in the
 * queue. Update polls the queue's version under a monitor lock and starts the show coroutine when
 * the version changed, the queue is non-empty and no dialog is open. After the dialog closes, show
 * dequeues the alert only if it is still at the head, and confirming a DisconnectAlert changes
 * scene to the menus.
 */
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.alerts;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.session;
using solnerex.core.wargServer;
using UnityEngine;

public class AlertDisplay : MonoBehaviour
{
	private AlertQueue alerts;
	private SessionProvider sessionProvider;
	private CommonDialogs dialogs;

	private ulong alertVersion = 0;
	private bool busy = false;

	private void Start()
	{
		DataProvider.Get(out alerts);
		DataProvider.Get(out sessionProvider);
		dialogs = Finder.FindOrThrow<CommonDialogs>();

		sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
	}

	private void handle(SessionProvider.Disconnected evt)
	{
		if(evt.Reason != WargSession.DisconnectReasons.LoggedIn)
			alerts.Enqueue(new DisconnectAlert(evt.Reason));
	}

	private void Update()
	{
		// TryEnter skips this frame instead of blocking the main thread while another thread holds
		// the queue lock.
		if(!System.Threading.Monitor.TryEnter(alerts))
			return;
		try
		{
			if(alertVersion == alerts.Version)
				return;
			// The version is stored even while busy, so the next alert is shown only after the
			// version changes again.
			alertVersion = alerts.Version;
			if(alerts.Count > 0 && !busy)
				StartCoroutine(show(alerts.Peek()));
		} finally
		{
			System.Threading.Monitor.Exit(alerts);
		}
	}

	private IEnumerator show(Alert alert)
	{
		busy = true;
		var dialogData = MessageDialog.Create("broadcast.dialog.title",alert.Message.DisplayText,MessageDialog.OpenSounds.Alert,false,new[] { alert.Confirm.DisplayText });
		var showDialog = new ShowDialog(dialogs.MessagePrefab,dialogData,true);
		while(showDialog.MoveNext())
			yield return showDialog.Current;
		var confirmed = false;
		// The alert may have been removed or replaced while the dialog was open, so it is dequeued
		// and confirmed only if it is still at the head.
		lock(alerts)
			if(alerts.Count > 0 && alerts.Peek() == alert)
			{
				alerts.Dequeue();
				confirmed = true;
			}
		if(confirmed)
			handleConfirm(alert);
		busy = false;
	}

	private void handleConfirm(Alert alert)
	{
		if(alert is DisconnectAlert)
			Finder.FindOrThrow<CommandExecutor>()
				.Execute(new ChangeScene(cardinal.SceneName.Menus,true,true));
	}
}
