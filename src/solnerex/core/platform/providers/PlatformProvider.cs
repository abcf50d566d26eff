/*
 * Unity component that gets a platform token through HTTP form posts, opens a PlatformWebSocket
 * with it, and routes incoming socket messages into the Friends, Invitations, Blocked and Chat
 * collections. The token is static and shared by every instance. It is first read from the command
 * line, then replaced or cleared by the auth coroutines, ClearToken and Disconnect, and
 * Profile.Self is kept equal to it. Callers run GetToken or GetGuestToken and wait for its
 * callback before Connect, since Connect needs a valid token. Outgoing social requests go through
 * write. An unclean disconnect starts a reconnect coroutine that retries with the same token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.platform.json;
using UnityEngine;
using solnerex.core.platform.websocket.outgoing;
using solnerex.core.platform.websocket.incoming;
using solnerex.core.platform.websocket;
using solnerex.core.platform.authentication;
using solnerex.core.platform.util;
using System.Text;


namespace solnerex.core.platform.providers
{
	using PlatformUtil = solnerex.core.platform.util.PlatformUtil;

	public class PlatformProvider : MonoBehaviour
	{
		/// <summary>
		/// Static, so every PlatformProvider instance sees the same token.
		/// </summary>
		public static PlatformToken Token {get; private set;}

		/// <summary>
		/// Runs once before the type is first used, so a token passed on the command line is
		/// already set before any instance calls Connect.
		/// </summary>
		static PlatformProvider()
		{
			setToken (PlatformUtil.GetPlatformTokenFromCommandLine());
		}

		/// <summary>
		/// Created by the first Connect and reused for every later connect and reconnect. It is
		/// null before that and again after OnDestroy, which is what Connected checks.
		/// </summary>
		protected PlatformWebSocket platformSocket;

		[SerializeField]
		private int chatHistoryPerUser = 50;
		[SerializeField]
		private bool loggingEnabled = true;
		[SerializeField]
		private float reconnectDelay = 10;

		/// <summary>
		/// Compared with the raw response text when an auth error body is not JSON. The match must
		/// be exact, including case and the final period.
		/// </summary>
		private const string PlatformAccountBannedUnlocalizedResponse = "Account is banned.";

		/// <summary>
		/// Runs the dispatcher's message pump. It is started together with the socket in Connect
		/// and stopped in OnDestroy.
		/// </summary>
		protected Coroutine dispatchCoroutine;

		/// <summary>
		/// Non-null only while a reconnect loop runs, so repeated unclean disconnects start just
		/// one loop.
		/// </summary>
		protected Coroutine reconnectCoroutine;
		
		/// <summary>
		/// Serializes the current token for transmission to another process
		/// </summary>
		/// <value>The token string.</value>
		public static string TokenString {get {return JsonHelper.Serialize(Token); } }

		/// <summary>
		/// Resets the token to null.
		/// </summary>
		public static void ClearToken()
		{
			setToken(null);
		}

		/// <summary>
		/// Every change to Token goes through here, which keeps Profile.Self in step with it.
		/// </summary>
		private static void setToken(PlatformToken token)
		{
			Token = token;
			Profile.Self = Token;
		}

		public PlatformFriends Friends {get; private set;}
		public PlatformInvitations Invitations {get; private set;}
		public PlatformBlockedAccounts Blocked {get; private set;}
		public PlatformChat Chat {get; private set;}
		/// <summary>
		/// Zero until the first Profile message arrives and updateProfile sets it.
		/// </summary>
		public int MaxRosterLimit {get; private set;}

		/// <summary>
		/// The collections exist, empty, before any connection. Connect subscribes these same
		/// instances, so their contents stay through reconnects.
		/// </summary>
		protected void Awake()
		{
			Friends = new PlatformFriends();
			Invitations = new PlatformInvitations();
			Blocked = new PlatformBlockedAccounts();
			Chat = new PlatformChat(chatHistoryPerUser);
		}

		protected void OnDestroy()
		{
			if (platformSocket != null) {
				platformSocket.Dispose ();
				platformSocket = null;
			}
			if (dispatchCoroutine != null) {
				StopCoroutine (dispatchCoroutine);
				dispatchCoroutine = null;
			}
			// Derived classes add cleanup by overriding onDestroy, which runs after the socket is
			// disposed and the dispatch coroutine is stopped.
			onDestroy ();
		}
		protected virtual void onDestroy()
		{}

		public bool Connected {
			get { return platformSocket != null && platformSocket.Connected; }
		}

		/// <summary>
		/// Throws while connected, because the open socket was authenticated with the current
		/// token. Local user data is cleared only when the stored token has a different username,
		/// so logging in again as the same user keeps friends and chat. The result comes through
		/// the callback; the returned Coroutine only lets callers yield on it.
		/// </summary>
		public Coroutine GetToken (string authServer, string username, string password, Action<ApiStatus, AuthResponseError> callback = null)
		{
			if (username == null || password == null) throw new ArgumentNullException();
			if (Connected) throw new InvalidOperationException("GetToken called while already connected! Need to disconnect first before changing the token!");
			//Check username and compare with stored token
			//If different initialize vvvv
			if (Token != null && Token.Username != username) {
				ClearUserData();
			}
			return StartCoroutine (getTokenFromServer (authServer, username, password, callback));
		}

        /// <summary>
        /// Unlike GetToken, this clears user data whenever any token is stored, not only when the
        /// username changes.
        /// </summary>
        public Coroutine GetGuestToken(string authServer, string uniqueDeviceIdentifier, Action<ApiStatus, AuthResponseError> callback = null)
        {
            if (authServer == null || uniqueDeviceIdentifier == null) throw new ArgumentNullException();
            if (Connected) throw new InvalidOperationException("GetToken called while already connected! Need to disconnect first before changing the token!");
            if (Token != null)
            {
                ClearUserData();
            }
            return StartCoroutine(getGuestTokenFromServer(authServer, uniqueDeviceIdentifier, callback));
        }

		/// <summary>
		/// A pending reconnect is stopped first so that two paths do not drive the same socket. On
		/// the first call the socket is built, its dispatch coroutine is started and all handlers
		/// are registered, and only then does the socket connect. Later calls reuse that socket and
		/// its handlers. Null arguments only log a warning.
		/// </summary>
		public void Connect(string platformServer, string client)
		{
			if (platformServer == null || client == null) {
				Debug.LogWarning ("Unable to connect to Platform. Required parameters are null!");
				return;
			}
			if (reconnectCoroutine != null) {
				Debug.LogWarning ("Connect called while reconnecting. Stopping reconnect.");
				StopCoroutine (reconnectCoroutine);
				reconnectCoroutine = null;
			}
			if (Token.IsValid ()) {
				if (platformSocket == null) {
					platformSocket = new PlatformWebSocket (platformServer, client, loggingEnabled);
					dispatchCoroutine = StartCoroutine (platformSocket.Dispatcher.DispatchMessages ());
					platformSocket.Dispatcher.AddHandler<SocketDisconnected> (handleDisconnect);
					platformSocket.Dispatcher.AddHandler<Profile> (updateProfile);
					platformSocket.Dispatcher.AddHandler<Authenticated> (handleAuthenticated);
					platformSocket.Dispatcher.AddHandler<ServerError> (handleError);
					platformSocket.Dispatcher.AddHandler<Roster> (Friends.UpdateRoster);
					platformSocket.Dispatcher.AddHandler<RosterEntry> (Friends.AddFriend);
					platformSocket.Dispatcher.AddHandler<RosterRemoval> (Friends.RemoveFriend);
					platformSocket.Dispatcher.AddHandler<Invitations> (Invitations.UpdateInvitations);
					platformSocket.Dispatcher.AddHandler<InvitationEntry> (Invitations.AddInvitation);
					platformSocket.Dispatcher.AddHandler<InvitationRemoval> (Invitations.RemoveInvitation);
					// RosterEntry is also passed to Invitations.RemoveInvitation. This runs after
					// Friends.AddFriend, because the dispatcher calls the handlers of one type in
					// the order they were added.
					platformSocket.Dispatcher.AddHandler<RosterEntry> (Invitations.RemoveInvitation);
					platformSocket.Dispatcher.AddHandler<BlockedAccounts>(Blocked.UpdateBlocked);
					platformSocket.Dispatcher.AddHandler<BlockedAccountEntry>(Blocked.AddBlocked);
					platformSocket.Dispatcher.AddHandler<BlockedRemoval>(Blocked.RemoveBlocked);
					platformSocket.Dispatcher.AddHandler<ChatReceived>(Chat.HandleMessage);
				}
				platformSocket.Connect (Token);
			} else {
				Debug.LogError("You must have a valid token before connecting!");
			}
		}

		/// <summary>
		/// Needs a prior Connect, since the dispatcher belongs to the socket created there. Adding
		/// the same handler twice for one type has no further effect.
		/// </summary>
		public void AddHandler<T>(TypedHandler<T> Handler) where T : TypedMessage{
			platformSocket.Dispatcher.AddHandler (Handler);}

		public void RemoveHandler<T>(TypedHandler<T> Handler) where T : TypedMessage{
			platformSocket.Dispatcher.RemoveHandler (Handler);}

		/// <summary>
		/// With the default clearToken true, the token is dropped and a later Connect needs a fresh
		/// GetToken; false keeps it. The reconnect loop is stopped before the socket closes so it
		/// cannot reopen it.
		/// </summary>
		public void Disconnect(bool clearToken = true)
		{
			if (clearToken) {
				setToken (null);
			}
			if(reconnectCoroutine != null)
			{
				StopCoroutine (reconnectCoroutine);
				reconnectCoroutine = null;
			}
			if (platformSocket != null) {
				platformSocket.Disconnect ();
			}
		}

		/// <summary>
		/// Empties only the local lists; nothing is sent to the server.
		/// </summary>
		public void ClearUserData()
		{
			Invitations.Clear ();
			Friends.Clear ();
			Chat.Clear ();
			Blocked.Clear ();
		}

		/// <summary>
		/// Posts the credentials as a form. On any non-success status the token is cleared and the
		/// body is parsed as an AuthResponseError. The exact banned-account text becomes a 403
		/// error, and any other non-JSON body is only logged. On success a non-empty body is parsed
		/// as the new token, while an empty body leaves the old token in place. The callback then
		/// gets the status and the error, which is null on success.
		/// </summary>
		private static IEnumerator getTokenFromServer(string authServer, string username, string password,Action<ApiStatus, AuthResponseError> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("username", username);
			form.AddField("password", password);
			form.AddField("format", "json");
			WWW www = new WWW(authServer, form);
			yield return www;
			ApiStatus status = PlatformUtil.GetApiStatus(www);
			AuthResponseError ex = null;
			if(status != ApiStatus.Success)
			{
				if(status == ApiStatus.UnknownError)
				{
					// Headers are joined as comma-separated "key = value" pairs; for example, two
					// headers give "A = 1,B = 2".
					StringBuilder sb = new StringBuilder ();
					foreach (var kvp in www.responseHeaders) {
						if (sb.Length > 0)
							sb.Append (',');
						sb.AppendFormat ("{0} = {1}", kvp.Key, kvp.Value);
					}
					Debug.LogErrorFormat ("getTokenFromServer, unknown error. WWW error: {0}, Response headers: {1}", www.error, sb);
				}
				try
				{
					ex = JsonHelper.Deserialize<AuthResponseError>(www.text);
				}
				catch(Exception)
				{
					// In case of a banned platform account, the platform returns a message instead of an exception. Doing this instead of changing
					// the platform because platform team does not want users knowing that account is banned.
					if (www.text == PlatformAccountBannedUnlocalizedResponse)
					{
						ex = handleNonJsonPlatformBannedError (www, ex);
					}
					else
					{
						Debug.LogWarningFormat ("Failed to deserialize auth response error as json: {0}. Note that some endpointsare not yet configured to send this response format, so this is expected.", www.text);
					}
				}
				setToken(null);
			}
			else
			{
				if(!string.IsNullOrEmpty(www.text))
				{
					setToken(JsonHelper.Deserialize<PlatformToken>(www.text));
				}
			}
			if(callback != null)
			{
				callback(status, ex);
			}
		}

		/// <summary>
		/// Builds a new error and does not use the ex passed in. Code 403 and LocKey mark it as a
		/// banned account, and the server's raw text is kept in Text.
		/// </summary>
		private static AuthResponseError handleNonJsonPlatformBannedError(WWW www, AuthResponseError ex)
		{
			ex = new AuthResponseError ();
			ex.Code = 403;
			ex.Text = www.text;
			ex.LocKey = "Error.Accounts.Banned";
			ex.InfoUrl = null;
			return ex;
		}

        /// <summary>
        /// Same flow as getTokenFromServer, with the device identifier as the only credential. It
        /// has no header logging and no banned-account check, so any non-JSON error body logs a
        /// warning and leaves ex null.
        /// </summary>
        private static IEnumerator getGuestTokenFromServer(string authServer, string uniqueID, Action<ApiStatus, AuthResponseError> callback)
        {
            WWWForm form = new WWWForm();
            form.AddField("uniqueID", uniqueID);
            form.AddField("format", "json");
            WWW www = new WWW(authServer, form);
            yield return www;
            ApiStatus status = PlatformUtil.GetApiStatus(www);
            AuthResponseError ex = null;
            if (status != ApiStatus.Success)
            {
                if (status == ApiStatus.UnknownError)
                {
                    Debug.LogErrorFormat("getGuestTokenFromServer, hit unknown error {0}", www.error);
                }
                try
                {
                    ex = JsonHelper.Deserialize<AuthResponseError>(www.text);
                }
                catch (Exception)
                {
                    Debug.LogWarningFormat("Failed to deserialize auth response error as json: {0}. Note that some endpointsare not yet configured to send this response format, so this is expected.", www.text);
                }
                setToken(null);
            }
            else
            {
                if (!string.IsNullOrEmpty(www.text))
                {
                    setToken(JsonHelper.Deserialize<PlatformToken>(www.text));
                }
            }
            if (callback != null)
            {
                callback(status, ex);
            }
        }

		/// <summary>
		/// The profile is requested only once the server confirms authentication. The reply comes
		/// back as a Profile message handled by updateProfile.
		/// </summary>
		private void handleAuthenticated(Authenticated msg)
		{
			//Ask for profile
			platformSocket.Write(new GetProfile());
		}



		/// <summary>
		/// The socket state is logged so the two cases can be told apart. Disconnect is called with
		/// its default, so the token is also cleared.
		/// </summary>
		private void handleError(ServerError msg)
		{
			Debug.LogErrorFormat ("Received ServerError: {0}, SocketState: {1}", msg.Message, platformSocket.State);
			//Bad User/Pass etc shouldnt force a disconnect
			//only disconnect if on socket auth failure
			if (platformSocket.State != PlatformWebSocket.SocketState.Authenticated) {
				//You seem to get this message any time you send a message while un-authed
				Disconnect ();
			}
		}

		/// <summary>
		/// Only unclean disconnects start a retry, and only when no retry loop is already running.
		/// </summary>
		private void handleDisconnect(SocketDisconnected msg)
		{
			if (!msg.Clean && reconnectCoroutine == null) {
				Debug.LogWarning ("Socket was not cleanly disconnected. Starting retry...");
				reconnectCoroutine = StartCoroutine (reconnect ());
			}
		}
		
		/// <summary>
		/// Waits frame by frame until the device reports network reachability. Each attempt then
		/// waits reconnectDelay seconds, calls Connect with the current Token and polls every frame
		/// until the socket leaves Connecting. With the default of 10 seconds, six attempts take
		/// about 60 seconds of waiting, after which the delay becomes 60. The loop ends only when
		/// Connected turns true or the coroutine is stopped.
		/// </summary>
		private IEnumerator reconnect()
		{
			while (Application.internetReachability == NetworkReachability.NotReachable) yield return null;
			if (platformSocket.State == PlatformWebSocket.SocketState.Connecting) {
				Debug.LogError ("reconnect started while socket is already connecting");
				// Wait one frame so the field has been assigned by StartCoroutine before it is cleared.
				yield return null;
				reconnectCoroutine = null;
				yield break;
			}
			int attempts = 0;
			while (!Connected) {
				yield return new WaitForSeconds (reconnectDelay);
				Debug.Log ("Retrying connect...");
				platformSocket.Connect (Token);
				while (platformSocket.State == PlatformWebSocket.SocketState.Connecting) {
					yield return null;
				}
				// The equality test fires once, on the sixth attempt, and a delay already at 60 or
				// more is left alone.
				if (++attempts == 6 && reconnectDelay < 60) {
					reconnectDelay = 60;
					Debug.LogError ("Unable to connect to platform provider after 60 seconds");
				}
			}
			Debug.LogFormat ("Reconnected to social after {0} retries!", attempts);
			reconnectCoroutine = null;
		}
		
		/// <summary>
		/// Replaces the friends, invitations and blocked lists from one profile snapshot; chat is
		/// not touched.
		/// </summary>
		private void updateProfile(Profile profile)
		{
			Friends.UpdateFriends(profile.Friends);
			Invitations.UpdateInvitations(profile.Invitations);
			Blocked.UpdateBlocked(profile.BlockedUsers);
			MaxRosterLimit = profile.MaxRosterLimit;
		}

		/// <summary>
		/// Sends the token and both passwords as a JSON body. The callback is called without a null
		/// check, so it must be supplied. Success only means WWW reported no error; on failure the
		/// callback receives the response text.
		/// </summary>
		public Coroutine ChangePassword(string apiUrl, string oldPassword, string newPassword, Action<bool, string> callback)
		{
			return StartCoroutine (changePassword (apiUrl, oldPassword, newPassword, callback));
			
		}
		private static IEnumerator changePassword(string apiUrl, string oldPassword, string newPassword, Action<bool, string> callback)
		{
			var postData = new Dictionary<string, object> ();
			postData.Add ("token", Token);
			postData.Add ("old_password", oldPassword);
			postData.Add ("new_password", newPassword);
			var www = new WWW (apiUrl, Encoding.UTF8.GetBytes (JsonHelper.SerializeApi(postData)));
			yield return www;

			if (www.error != null) {
				Debug.LogError ("Password change error: '" + www.error + "'; text: '" + www.text + "'");
				callback (false, www.text);
			} else {
				callback (true, null);
			}
		}

		/// <summary>
		/// Sends a plain request to apiUrl with no body, so any account details must already be in
		/// the URL. Success is judged the same way as in ChangePassword.
		/// </summary>
		public Coroutine ForgotPassword(string apiUrl, Action<bool, string> callback)
		{
			return StartCoroutine (sendForgotPasswordToServer (apiUrl,  callback));
		}
		private IEnumerator sendForgotPasswordToServer(string apiUrl, Action<bool, string> callback)
		{
			WWW recoveryWWW = new WWW(apiUrl);
			Debug.Log (apiUrl);
			yield return recoveryWWW;
			if (recoveryWWW.error != null) {
				Debug.LogError ("Password change error: '" + recoveryWWW.error + "'; text: '" + recoveryWWW.text + "'");
				callback (false, recoveryWWW.text);
			} else {
				callback (true, null);
			}
		}

		//ROSTER

		public void UpdateFriends()
		{
            write(new GetRoster());
		}

        //INVITATIONS
        public void UpdateInvitations()
		{
            write(new GetInvitations());
		}

		//BLOCKED
		public void UpdateBlocked()
		{
            write(new GetBlockedAccounts());
		}

        public void AddFriend(string username)
		{
            write(new CreateInvitation(username));
		}

		/// <summary>
		/// Adds the friend by account id.
		/// </summary>
		/// <param name="accountID">Account I.</param>
		public void AddFriendByAccountID(string accountID)
		{
            write(new CreateInvitationByAccountID(accountID));
		}

        public void CancelFriendInvite(string username)
		{
            write(new RemoveInvitation(username));
		}

        public void AcceptFriendInvite(string accountID)
		{
            write(new AcceptInvitation(accountID));
		}
        public void DeclineFriendInvite(string accountID)
		{
            write(new DeclineInvitation(accountID));
		}

		public void RemoveFriend(string accountID)
		{
            write(new RemoveRelationship(accountID));
		}

		/// <summary>
		/// Sends the same request as UpdateInvitations.
		/// </summary>
		public void GetFriendRequests()
		{
            write(new GetInvitations());
		}

        public void BlockUser(string username)
        {
            write(new Block(username));
        }

        public void UnblockUser(string accountID)
        {
            write(new RemoveBlocked(accountID));
        }

        public void SetUserStatus(string status)
		{
            write(new SetStatus(status));
		}

        /// <summary>
        /// Sends status.ToString(), so an enum value goes out as its name.
        /// </summary>
        public void SetUserStatus(object status)
		{
            write(new SetStatus(status.ToString()));
		}
		/// <summary>
		/// Sends a chat message.
		/// </summary>
		/// <param name="accountID">Target platform_id.</param>
		/// <param name="msg">Message.</param>
		public void SendChatMessage(string accountID, string msg)
		{
			write(new Chat(accountID, msg));	
		}

		/// <summary>
		/// Every social request passes through here. While disconnected, requests are dropped with
		/// a warning rather than queued, so they must be sent again after reconnecting.
		/// </summary>
		private void write(OutgoingWebSocketMessage msg)
		{
			if (Connected) {
				platformSocket.Write (msg);
			} else {
				Debug.LogWarning ("Trying to send a message when not connected");
			}
		}

    }
}
