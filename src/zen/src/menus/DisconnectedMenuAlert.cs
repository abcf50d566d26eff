/*
 * Watches for session disconnects while one of the online game menus is open and tries to log back
 * in silently before showing a disconnect notice. Each event starts a coroutine; a logout, or an
 * event with none of the three menus open, does nothing. Except after a duplicate login, a silent
 * login is attempted and awaited; if the session is still not initialized afterwards, the reason
 * text is set and this dialog replaces the top one.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.wargServer;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus.friendList;

namespace zen.src.menus
{
	public class DisconnectedMenuAlert : DialogRenderer
	{
		[SerializeField]
		private Text reason = null;

		private void Start()
		{
			// Both references are cached here and reused by the coroutine and OnDestroy.
			session = Finder.FindOrThrow<SessionProvider>();
			session.AddListener<SessionProvider.Disconnected>(this.handleDisconnect);
			login = Finder.FindOrThrow<LoginForm>();
		}

		private LoginForm login;
		private SessionProvider session;

		private void handleDisconnect(SessionProvider.Disconnected disconnected)
		{
			// Run as a coroutine because waiting for the login spans several frames.
			StartCoroutine(handleDisconnectCoroutine(disconnected));
		}

		private void OnDestroy()
		{
			session.RemoveListener<SessionProvider.Disconnected>(handleDisconnect);
		}

		IEnumerator handleDisconnectCoroutine(SessionProvider.Disconnected disconnected)
		{
			if (disconnected.Reason != WargSession.DisconnectReasons.LOGOUT && 
				(IsOpen<FriendGameMenu>() || IsOpen<RankedGameSelect>() || IsOpen<ContinueGameMenu>()))
			{
				if (disconnected.Reason != WargSession.DisconnectReasons.LOGIN_DUPLICATE_LOGIN) 
				{
					login.SilentLogin();
					yield return login.WaitForLogin();
				} 
				if (!session.Initialized)
				{
					switch (disconnected.Reason)
					{
						case WargSession.DisconnectReasons.LOGIN_DUPLICATE_LOGIN:
							reason.text = "Duplicate Login";
							break;
						case WargSession.DisconnectReasons.ERROR:
							reason.text = "Server Error";
							break;
						case WargSession.DisconnectReasons.LOGOUT:
							reason.text = "User Logged Out";
							break;
						case WargSession.DisconnectReasons.TIMEOUT:
							reason.text = "Connection Timed Out";
							break;
						case WargSession.DisconnectReasons.ABORT:
							reason.text = "Lost connection to server";
							break;
					}
					Top.Goto<DisconnectedMenuAlert>();
				}
			}
		}

		public void Ok()
		{
			Goto<DefaultDialogRenderer>();
		}
	}
}
