/*
 * Keeps the local player's friends, blocked users and pending friend requests in step with a
 * TALDENO friends service, and tracks one incoming and one outgoing friend match challenge on top
 * of the matchmaking session. Start passes a friends session ID to Initialize, taken either from
 * the authentication result or from a later GrantedSocialSession message. Initialize builds the
 * service and attaches handlers that change the shared friends, friendsByBuid, blockedUsers and
 * friendRequests collections and raise this class's events. Those collections exist only once
 * onTALDENOInitialized has run, which is also when initialized becomes true. Update then times
 * periodic list polling and status heartbeats by unscaled time, and drops challenges that the
 * matchmaking provider's current request no longer matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.messages;
using solnerex.core.chat.provider;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.matchmaking;
using solnerex.core.data.providers;
using solnerex.core.ids;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.matchmaking.messages.outgoing;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.switchboard;
using cardinal.account;
using cardinal.match;
using cardinal.match.commands;
using cardinal.preferences;
using cardinal.src.social.data;
using cardinal.src.social.messages.incoming;
using cardinal.src.social.provider.taldeno;
using cardinal.src.account;
using cardinal.src.deckBuilder.commands;
using cardinal.src.ui.commands;
using cardinal.src.match.spectator.messages.incoming;
using cardinal.src.match.commands;
using cardinal.src.match;
using FriendRequest = cardinal.src.social.data.FriendRequest;

namespace cardinal.src.social.provider
{
    /// <summary>
    /// Serves both as the social provider and as a private chat endorser; chat visibility is
    /// derived from CurrentState and the blocked list.
    /// </summary>
    public class CardinalSocialProvider : MonoBehaviour, ISocialProvider, IPrivateChatMessageEndorser
	{
		/// <summary>
		/// Error code put into the ErrorInfo that InitiateFriendRequest passes to onError while the
		/// provider is not active.
		/// </summary>
		private const int SOCIAL_PROVIDER_EXCEPTION_INACTIVE = 4000000;
		/// <summary>
		/// Localization key for that error's exception message.
		/// </summary>
		private const string SOCIAL_PROVIDER_EXCEPTION_INACTIVE_MESSAGE = "social.errors.socialproviderInactive";
		private const string SOCIAL_PROVIDER_EXCEPTION_CANT_ADD_BLOCKED_USER_MSG = "social.errors.socialTriedToAddBlockedUser";

		/// <summary>
		/// Lazy cache behind selfAsFriend.
		/// </summary>
		private Friend _selfAsFriend;
		
		/// <summary>
		/// Recomputed on every read, and the order of checks matters. Before initialization a known
		/// failure gives InitError, otherwise Uninitialized. After initialization a fatal service
		/// error gives Disabled rather than InitError, a closed "socialfeature" switch gives
		/// BulwarkClosed, and only then Active.
		/// </summary>
		public SocialProviderState CurrentState
		{
			get
			{
				// If initialization isn't done yet, then our current state makes the most sense as errored if we
				// know of an error, or uninitialized if no error occurred.
				if(!initialized)
				{
					if(initializationFailed)
					{
						return SocialProviderState.InitError;
					}
					
					// The service can exist and report a fatal error before it has raised
					// OnInitialized, so it is checked even while initialization is still pending.
					if(taldenoFriendsService != null)
					{
						ErrorInfo err = taldenoFriendsService.FatalError;
						if(!err.Equals(ErrorInfo.NONE))
						{
							return SocialProviderState.InitError;
						}
					}

					return SocialProviderState.Uninitialized;
				}
				
				// Else, initialization is done; our current state can only be errored, inactive due to bulwark closed,
				// or active.
				if(!taldenoFriendsService.FatalError.Equals(ErrorInfo.NONE))
				{
					return SocialProviderState.Disabled;
				}
				
				// The switchboard lookup is retried whenever the field is null.
				if(bulwark == null)
				{
					Finder.TryFind(out bulwark);
				}
				
				// With no switchboard found the feature check is skipped and the state falls
				// through to Active.
				if(bulwark != null && !bulwark.GetStatus("socialfeature").Open)
				{
					return SocialProviderState.BulwarkClosed;
				}
				
				return SocialProviderState.Active;
			}
		}
		
		/// <summary>
		/// Starts Offline, so shouldAutoRejectIncomingMatchRequest rejects every challenge until
		/// the presence is changed.
		/// </summary>
		[SerializeField] private Friend.FriendPresenceStatus _currentPersonalPresenceStatus = Friend.FriendPresenceStatus.Offline;
		public Friend.FriendPresenceStatus CurrentPersonalPresenceStatus
		{
			get
			{
				return _currentPersonalPresenceStatus;
			}
			set
			{
				// Acts only on a real change, so assigning the same value sends nothing to the
				// service.
				if(_currentPersonalPresenceStatus != value)
				{
					_currentPersonalPresenceStatus = value;

					// Prevent offline users from changing their status without changing their presence.
					if(_currentPersonalPresenceStatus == Friend.FriendPresenceStatus.Offline)
					{
						// Writes the backing field rather than the property so the rich-status
						// setter does not send a second update; the single call below then sends
						// Offline together with NONE.
						_currentPersonalRichStatus = RichStatus.NONE;
					}

					updatePersonalStatus(_currentPersonalPresenceStatus, CurrentPersonalRichStatus);
				}
			}
		}
		
		/// <summary>
		/// Starts as LoggingIn, which RichStatusAllowsChallenges refuses, so incoming challenges
		/// are also auto-rejected on this count until it is changed.
		/// </summary>
		[SerializeField] private RichStatus _currentPersonalRichStatus = RichStatus.LoggingIn;
		public RichStatus CurrentPersonalRichStatus
		{
			get
			{
				return _currentPersonalRichStatus;
			}
			set
			{
				if(_currentPersonalRichStatus != value)
				{
					_currentPersonalRichStatus = value;
					updatePersonalStatus(CurrentPersonalPresenceStatus, _currentPersonalRichStatus);
				}
			}
		}
		
		/// <summary>
		/// Returns the live list, which stays null until onTALDENOInitialized creates it; callers
		/// see every later add and remove.
		/// </summary>
		public IList<Friend> CurrentFriends
		{
			get
			{
				return friends;
			}
		}
		
		/// <summary>
		/// Fixed at true: the provider treats its friend list as whole once it has loaded.
		/// </summary>
		public bool IsCurrentFriendListComplete => true;
		
		/// <summary>
		/// Live list, null before initialization; entries can be the same Friend objects that
		/// appear in CurrentFriends.
		/// </summary>
		public IList<Friend> CurrentBlockedUsers
		{
			get
			{
				return blockedUsers;
			}
		}
		
		public IList<FriendRequest> PendingFriendRequests
		{
			get
			{
				return friendRequests;
			}
		}
		
		/// <summary>
		/// Only one outgoing and one incoming challenge are held at a time;
		/// shouldAutoRejectIncomingMatchRequest refuses new requests while either is set.
		/// </summary>
		public FriendChallenge CurrentOutgoingFriendChallenge { get; private set; }
		public FriendChallenge CurrentIncomingFriendChallenge { get; private set; }
		
		/// <summary>
		/// Built on first read from the account provider's account and name. Precondition:
		/// Initialize must already have assigned accountProvider. Both statuses are NONE because
		/// this object only stands in as a party to a FriendChallenge.
		/// </summary>
		Friend selfAsFriend
		{
			get
			{
				if(_selfAsFriend == null)
				{
					_selfAsFriend = new Friend((BEAMID)accountProvider.Account, accountProvider.Account.GetOne<NameLookup>().Name,
						Friend.FriendPresenceStatus.NONE, RichStatus.NONE);
				}
				
				return _selfAsFriend;
			}
		}
		
		public event Action OnInitialized;
		public event Action OnPersonalStatusChanged;

		/// <summary>
		/// True as soon as any registered endorser disapproves; with no endorsers registered it is
		/// false.
		/// </summary>
		public bool RejectedByEndorsers => activeEndorsers.Any(e => !e.ApproveSocialStatus());

		public void RegisterEndorser(ISocialEndorser endorser)
		{
			// Duplicates are not checked, so registering twice needs two unregisters to remove
			// both entries.
			activeEndorsers.Add(endorser);
		}

		public void UnregisterEndorser(ISocialEndorser endorser)
		{
			activeEndorsers.Remove(endorser);
		}
		
		public event Action<Friend> OnFriendAdded;
		public event Action<Friend> OnFriendRemoved;
		public event Action<Friend> OnFriendStatusChanged;
		
		public event Action<Friend> OnBlockedUserAdded;
		public event Action<Friend> OnBlockedUserRemoved;
		
		public event Action<FriendRequest> OnReceivedFriendRequest;
		public event Action<FriendRequest> OnRemovedIncomingFriendRequest;
		
		public event Action<FriendChallenge> OnReceivedChallenge;
		/// <summary>
		/// Event called after the client has locally rejected the current incoming friend challenge.
		/// </summary>
		public event Action<FriendChallenge> OnRejectIncomingChallenge;
		/// <summary>
		/// Event called while accepting the current incoming friend challenge, before the response is sent to the server.
		/// </summary>
		public event Action<FriendChallenge> OnIncomingChallengeOpenDeckSelect;
		/// <summary>
		/// Event called to notify that the current outgoing friend challenge has changed result.
		/// </summary>
		public event Action<FriendChallenge, FriendChallengeResult> OnOutgoingChallengeChanged;
		/// <summary>
		/// Event called to notify that the current incoming friend challenge has changed result.
		/// <br />
		/// WARNING: When this event is dispatched, the CurrentIncomingFriendChallenge is guaranteed
		/// to be null. If you need access to this data, rely on the 1st parameter instead.
		/// </summary>
		public event Action<FriendChallenge, FriendChallengeResult> OnIncomingChallengeChanged;

		// properties
		[SerializeField] List<PollingModeRates> pollingModeRates;
		
		/// <summary>
		/// Stays null until Initialize constructs it, and stays null if that constructor throws.
		/// </summary>
		TALDENOFriendsService taldenoFriendsService;
		/// <summary>
		/// Set only at the end of onTALDENOInitialized.
		/// </summary>
		bool initialized;
		/// <summary>
		/// Set by each early exit in Initialize and by a failed service construction; CurrentState
		/// then reports InitError.
		/// </summary>
		bool initializationFailed;
		
		List<Friend> friends;
		List<Friend> blockedUsers;
		List<FriendRequest> friendRequests;
		/// <summary>
		/// Index over friends for lookup by account ID; addNewFriendToList and removeFriendFromList
		/// keep the two in step, and Dictionary.Add throws on a duplicate ID.
		/// </summary>
		Dictionary<BEAMID, Friend> friendsByBuid;
		
		MatchmakingProvider matchmakingProvider;
		AccountProvider accountProvider;
		SessionProvider sessionProvider;
		FeatureSwitchboard bulwark;
		FeatureLocks featureLocks;

		List<ISocialEndorser> activeEndorsers = new List<ISocialEndorser>();
		
		/// <summary>
		/// Command of the running processOutgoingChallenge coroutine; null when no outgoing
		/// challenge is in flight.
		/// </summary>
		ChallengeFriendToMatch currentOutgoingChallengeCmd = null;
		/// <summary>
		/// Command of the running acceptance coroutine; the rejection paths null it when they drop
		/// the incoming challenge.
		/// </summary>
		RespondToFriendChallenge currentIncomingChallengeResponseCmd = null;
		/// <summary>
		/// Holds incoming challenges that arrived during a scene load instead of raising
		/// OnReceivedChallenge; this class only ever enqueues into it.
		/// </summary>
		public Queue<FriendChallenge> challengeEventsQueue = new Queue<FriendChallenge>();
		
		/// <summary>
		/// 	When to poll during assorted modes. You really want this at PollingMode.Active if possible.
		/// </summary>
		public PollingMode CurrentPollingMode = PollingMode.Passive;
		
		/// <summary>
		/// Ensures a minimum number of seconds between invocations of polling on any one provider.
		/// <para />
		/// If un-set and/or <= 0, will allow polling at the current polling mode rates at all times.
		/// </summary>
		[SerializeField] float allPollingMinDeltaSecs = 15f;
		/// <summary>
		/// 	Ensures a minimum number of seconds between invocations of forced data updates via UpdateAllData().
		/// </summary>
		[SerializeField] float forceUpdateMinDeltaSecs = 15f;
		/// <summary>
		/// 	Do heartbeat of current status every N seconds.
		/// 	Value is in seconds, set to float.MaxValue if you really never want to heartbeat... but we'd prefer
		/// 	if you didn't do that.
		/// </summary>
		[SerializeField] float currentStatusHeartbeatDeltaSecs = 120f;
		
		float lastTimeAnyUpdatePolled;
		/// <summary>
		/// NaN means the action has never run; each timing check tests IsNaN first, so the first
		/// poll or update happens at once.
		/// </summary>
		float lastTimeAutoPolledFriendsList = float.NaN;
		float lastTimeAutoPolledBlockedUsers = float.NaN;
		float lastTimeAutoPolledFriendRequests = float.NaN;
		float lastTimeForceUpdated = float.NaN;
		float lastTimeUpdatedStatus = float.NaN;
		
		/// <summary>
		/// Feature locks are read here, not in Initialize, because
		/// shouldAutoRejectIncomingMatchRequest relies on them.
		/// </summary>
		void Start()
		{
			sessionProvider = Finder.FindOrThrow<SessionProvider>();
			featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();

			AuthenticationSuccessful authComplete = sessionProvider.Session.Authentication.Success;
			// When authentication already carried a "friendResponse" entry, initialization runs at
			// once and no GrantedSocialSession listener is added.
			if(authComplete.SupplementaryInfo != null)
			{
				IDictionary<string, object> dictAuthComplete = authComplete.SupplementaryInfo as IDictionary<string, object>;
				if(dictAuthComplete.ContainsKey("friendResponse"))
				{
					IDictionary<string, object> dictFriendResponse = dictAuthComplete["friendResponse"] as IDictionary<string, object>;
					Initialize(SocialUtil.GetSessionIDFromTALDENOFriendResponse(dictFriendResponse));
					return;
				}
			}
			
			// Sadness - we don't have the friends information so we must wait for the server to send it to us.
			sessionProvider.AddListener<GrantedSocialSession>(onSocialSessionGranted);
		}

		/// <summary>
		/// Removes every listener that Start and Initialize can add, whether or not each was
		/// actually registered.
		/// </summary>
		void OnDestroy()
		{
			if (sessionProvider != null)
			{
				sessionProvider.RemoveListener<GrantedSocialSession>(onSocialSessionGranted);
				sessionProvider.RemoveListener<MatchRequested>(onIncomingMatchRequest);
				sessionProvider.RemoveListener<MatchRequestWithSpecificClientFailed>(handleMatchRequestRejected);
				sessionProvider.RemoveListener<MatchRequestRejected>(handleMatchRequestRejected);
			}
		}

		void onSocialSessionGranted(GrantedSocialSession msg)
		{
			FriendResponse response = new FriendResponse(msg.FriendResponse);
			// Only this response code starts initialization; any other code leaves the provider
			// Uninitialized without setting initializationFailed.
			if(response.Code == 16000)
			{
				Initialize(response.SessionID);
			}
		}

		/// <summary>
		/// Each early exit sets initializationFailed. The first two exits happen before any
		/// provider is looked up; the friendsURL exit happens after lookup but before the match
		/// listeners are attached. The listeners are attached before the service is built, so they
		/// stay in place even if construction then fails.
		/// </summary>
		public void Initialize(string friendsSessionID)
		{
			if(!SocialUtil.DoesSocialSystemExist())
			{
				Debug.LogWarning("Social system is unavailable, bailing out.");
				initializationFailed = true;
				return;
			}
			
			if(string.IsNullOrEmpty(friendsSessionID))
			{
				Debug.LogError("No friends session ID was provided! CardinalSocialProvider will be unavailable; bailing out.");
				initializationFailed = true;
				return;
			}
			
			matchmakingProvider = Finder.FindOrThrow<MatchmakingProvider>();
			accountProvider = Finder.FindOrThrow<AccountProvider>();
			bulwark = Finder.FindOrThrow<FeatureSwitchboard>();
			
			if(!sessionProvider.Session.Options.ContainsKey("friendsURL"))
			{
				Debug.LogWarning("No friendsURL was provided by the session data! CardinalSocialProvider will be unavailable; bailing out.");
				initializationFailed = true;
				return;
			}
			
			string friendsURL = sessionProvider.Session.Options["friendsURL"];
			
			sessionProvider.AddListener<MatchRequested>(onIncomingMatchRequest);
			sessionProvider.AddListener<MatchRequestWithSpecificClientFailed>(handleMatchRequestRejected);
			sessionProvider.AddListener<MatchRequestRejected>(handleMatchRequestRejected);
			
			if(sessionProvider.Session.Options.ContainsKey("socialPollingMinDeltaSecs"))
			{
				string minDeltaSecsString = sessionProvider.Session.Options["socialPollingMinDeltaSecs"];
				// If parsing fails, float.TryParse has already written 0 into the field, so the
				// logged default is 0 and canDoAnyPolling then lets polling run unthrottled.
				bool deltaParsed = float.TryParse(minDeltaSecsString, out allPollingMinDeltaSecs);
				if(!deltaParsed)
				{
					Debug.LogError("Server provided an invalid ClientOptions socialPollingMinDeltaSecs value: " + minDeltaSecsString +
								   ". Defaulting to allPollingMinDeltaSecs=" + allPollingMinDeltaSecs);
				}
			}

			try
			{
				// Exceptions from construction are caught and logged; the handlers below are
				// attached only when construction succeeded.
				taldenoFriendsService = new TALDENOFriendsService(friendsURL, friendsSessionID);
			}
			catch (Exception e)
			{
				initializationFailed = true;
				
				UnityEngine.Debug.LogError("TALDENO social connection could not be initialized due to exception: " + e);
			}
			if(taldenoFriendsService != null)
			{
				taldenoFriendsService.OnInitialized += onTALDENOInitialized;
				// A new incoming request is turned into a Friend with NONE statuses and appended,
				// so friendRequests must already exist when the service raises this.
				taldenoFriendsService.OnReceivedFriendRequest += delegate(taldeno.FriendRequest friendRequest)
				{
					Friend friendRequestingFriend = new Friend(new BEAMID(friendRequest.requester.buid), friendRequest.requester.username,
						Friend.FriendPresenceStatus.NONE, RichStatus.NONE);
					// The DataComposition is constructed around the object and not kept;
					// generateFriend and onTALDENOInitialized do the same.
					new DataComposition(friendRequestingFriend);

					FriendRequest newCardinalFriendRequest = new FriendRequest(friendRequestingFriend);
					new DataComposition(newCardinalFriendRequest);

					friendRequests.Add(newCardinalFriendRequest);
					if(OnReceivedFriendRequest != null)
					{
						OnReceivedFriendRequest(newCardinalFriendRequest);
					}
				};
				taldenoFriendsService.OnRemovedIncomingFriendRequest += delegate(taldeno.FriendRequest removedFriendRequest)
				{
					// If no stored request matches, removedReq is null: List.Remove just returns
					// false and listeners receive null.
					FriendRequest removedReq = getFriendRequestByAccountID(new BEAMID(removedFriendRequest.requester.buid));

					friendRequests.Remove(removedReq);
					if(OnRemovedIncomingFriendRequest != null)
					{
						OnRemovedIncomingFriendRequest(removedReq);
					}
				};
				
				taldenoFriendsService.OnFriendStatusChanged += delegate(Friendship friendship, Status newStatus)
				{
					// The status is always applied to the stored Friend; the event only fires
					// when someone is listening.
					{
						Friend friendWhoChanged = GetFriendByAccountID(new BEAMID(friendship.friend.buid));
						if(friendWhoChanged != null)
						{
							friendWhoChanged.CurrentPresenceStatus = getPresenceStatus(newStatus.PresenceStatus);
							friendWhoChanged.CurrentRichStatus = getRichStatus(newStatus.presence_id);
							if(OnFriendStatusChanged != null)
							{
								OnFriendStatusChanged(friendWhoChanged);
							}
						}
						else
						{
							Debug.LogWarning("Got a status update (" + newStatus + ") for friend with BUID " +
								friendship.friend.buid + " but we have no such friend!");
						}
					}
				};
				// The new friend gets the presence and rich status carried by the event, and goes
				// into both the list and the index.
				taldenoFriendsService.OnFriendAdded += delegate(Friendship addedFriendship, Status friendStatus) 
				{
					Friend addedFriend = generateFriend(addedFriendship.friend, friendStatus.PresenceStatus, friendStatus.presence_id);
					addNewFriendToList(addedFriend);
	    
					if(OnFriendAdded != null)
					{
						OnFriendAdded(addedFriend);
					}
				};
				taldenoFriendsService.OnFriendRemoved += delegate(Friendship removedFriendship) 
				{
					// Looks the friend up through the string overload before removing it from both
					// the list and the index.
					Friend removedFriend = GetFriendByAccountID(removedFriendship.friend.buid);
					removeFriendFromList(removedFriend);
	    
					if(OnFriendRemoved != null)
					{
						OnFriendRemoved(removedFriend);
					}
				};
				
				taldenoFriendsService.OnBlockedUserAdded += delegate(Profile newBlockedProfile)
				{
					// An existing friend's own Friend object is reused, so the Offline and Blocked
					// changes below are also seen through CurrentFriends. This handler does not
					// remove the entry from friends.
					Friend newBlockedFriend = GetFriendByAccountID(newBlockedProfile.buid);
					if(newBlockedFriend == null)
					{
						// Someone who is not a friend gets a fresh offline Friend.
						newBlockedFriend = generateFriend(newBlockedProfile, UserPresenceStatus.offline);
					}
					
					newBlockedFriend.CurrentPresenceStatus = Friend.FriendPresenceStatus.Offline;
					newBlockedFriend.CurrentBlockedUserStatus = Friend.BlockedUserStatus.Blocked;
					
					blockedUsers.Add(newBlockedFriend);
					
					if(OnBlockedUserAdded != null)
					{
						OnBlockedUserAdded(newBlockedFriend);
					}
				};
				taldenoFriendsService.OnBlockedUserRemoved += delegate(Profile newlyUnblockedProfile)
				{
					// The Friend object is marked Unblocked before it leaves the list, so
					// listeners holding a reference see the new status.
					Friend newlyUnblocked = GetBlockedUserByAccountID(newlyUnblockedProfile.buid);
					newlyUnblocked.CurrentBlockedUserStatus = Friend.BlockedUserStatus.Unblocked;
					
					blockedUsers.Remove(newlyUnblocked);
					
					if(OnBlockedUserRemoved != null)
					{
						OnBlockedUserRemoved(newlyUnblocked);
					}
				};
			}
		}
		
		/// <summary>
		/// Each frame first reconciles challenges with the matchmaking request and then runs any
		/// polling whose timers have expired.
		/// </summary>
		void Update()
		{
			// Invariant: Each seperate client can only have one active match challenge at a time, so we can directly
			// poll the matchmaking provider's currentRequest to determine if our current challenges are cleared.
			if(!this.IsActive())
			{
				return;
			}
			
			// Nothing is reconciled while the matchmaking provider has no current request.
			if(matchmakingProvider.Current != null)
			{
				if(CurrentOutgoingFriendChallenge != null)
				{
					MatchmakingCommands.RequestMatchWithSpecificClient currentMatchRequest = matchmakingProvider.Current.Request as MatchmakingCommands.RequestMatchWithSpecificClient;
					// The outgoing challenge is cancelled once the current request is no longer a
					// specific-client request on this challenge's path, for example after the
					// player joins a normal queue.
					if(currentMatchRequest == null || currentMatchRequest.Path != CurrentOutgoingFriendChallenge.MatchRequestPath)
					{
						CancelOutgoingFriendChallenge();
					}
				}
				
				if(CurrentIncomingFriendChallenge != null)
				{
					MatchmakingCommands.AcceptMatchWithSpecificClient acceptRequestCurrent = matchmakingProvider.Current.Request as MatchmakingCommands.AcceptMatchWithSpecificClient;
					RequestQueueMatch queueRequestCurrent = matchmakingProvider.Current.Request as RequestQueueMatch;

					// The incoming challenge is dropped when the player accepts a different
					// challenge's path or joins a queued match. The reference is saved first
					// because RejectIncomingFriendChallenge sets the property to null before the
					// event is raised.
					if( (acceptRequestCurrent != null && acceptRequestCurrent.Path != CurrentIncomingFriendChallenge.MatchRequestPath) || queueRequestCurrent != null)
					{
						FriendChallenge canceled = CurrentIncomingFriendChallenge;
						RejectIncomingFriendChallenge();
						if(OnIncomingChallengeChanged != null)
						{
							OnIncomingChallengeChanged(canceled, FriendChallengeResult.Rejected);
						}
					}
				}
			}


			
			// The global gate is checked once per frame, so several lists whose timers expired in
			// the same frame all poll together even though each one stamps
			// lastTimeAnyUpdatePolled. Example: friends rate 60 s, last poll at 100 s; the friends
			// list polls on the first frame after 160 s once the global gate is open.
			if(canDoAnyPolling())
			{
				PollingModeRates modeRates = getCurrentPollingModeRates();
				
				// A rate of 0 or less turns that list's polling off, which is how PollingMode.None
				// disables all three.
				if(modeRates.PollFriendsListSecs > 0 && (float.IsNaN(lastTimeAutoPolledFriendsList) ||
					lastTimeAutoPolledFriendsList + modeRates.PollFriendsListSecs < Time.unscaledTime))
				{
					CommandUtil.Execute(taldenoFriendsService.UpdateFriendsList());
					lastTimeAutoPolledFriendsList = Time.unscaledTime;
					
					onAnyPollingStarted();
				}
				
				if(modeRates.PollFriendRequestsSecs > 0 && (float.IsNaN(lastTimeAutoPolledFriendRequests) ||
					lastTimeAutoPolledFriendRequests + modeRates.PollFriendRequestsSecs < Time.unscaledTime))
				{
					CommandUtil.Execute(taldenoFriendsService.UpdateFriendRequests());
					lastTimeAutoPolledFriendRequests = Time.unscaledTime;
					
					onAnyPollingStarted();
				}
				
				if(modeRates.PollBlockedUsersListSecs > 0 && (float.IsNaN(lastTimeAutoPolledBlockedUsers) ||
					lastTimeAutoPolledBlockedUsers + modeRates.PollBlockedUsersListSecs < Time.unscaledTime))
				{
					CommandUtil.Execute(taldenoFriendsService.UpdateBlockedList());
					lastTimeAutoPolledBlockedUsers = Time.unscaledTime;
					
					onAnyPollingStarted();
				}

				// The heartbeat resends the current status while the player is not Offline. It
				// uses >=, so with a 120 s interval and a last send at 30 s it fires on the first
				// frame at or after 150 s; updatePersonalStatus records the new time.
				if (CurrentPersonalPresenceStatus != Friend.FriendPresenceStatus.Offline && currentStatusHeartbeatDeltaSecs > 0)
				{
					if (float.IsNaN(lastTimeUpdatedStatus) || Time.unscaledTime >= (lastTimeUpdatedStatus + currentStatusHeartbeatDeltaSecs))
					{
						updatePersonalStatus(CurrentPersonalPresenceStatus, CurrentPersonalRichStatus);

						onAnyPollingStarted();
					}
				}
			}
		}
		
		/// <summary>
		/// Checks run in this order: inactive provider goes to onError with the inactive code, a
		/// blocked target goes to onFailure, and a full list goes to onFailure. Only onSuccess and
		/// onError are passed on to the service call.
		/// </summary>
		public void InitiateFriendRequest(BEAMID friendAccount, Action onSuccess = null, Action<LocalizedString> onFailure = null, Action<ErrorInfo> onError = null)
		{
			if(!this.IsActive())
			{
				if(onError != null)
				{
					onError(new ErrorInfo {Code = SOCIAL_PROVIDER_EXCEPTION_INACTIVE, Exception = new Exception(L.LT(SOCIAL_PROVIDER_EXCEPTION_INACTIVE_MESSAGE))});
				}
				return;
			}
			
			Friend existingBlockedFriend = GetBlockedUserByAccountID(friendAccount);
			if(existingBlockedFriend != null)
			{
				if(onFailure != null)
				{
					onFailure(L.LT(SOCIAL_PROVIDER_EXCEPTION_CANT_ADD_BLOCKED_USER_MSG, existingBlockedFriend.Username));
				}
				
				return;
			}
			
			// The limit of 150 counts friends plus pending incoming requests: 140 friends and 10
			// requests already refuse a new request.
			if(CurrentFriends.Count + PendingFriendRequests.Count >= 150)
			{
				if(onFailure != null)
				{
					onFailure(new LocalizedString("social.sendfriendrequest.TooManyFriendsError.body", 150.ToString()));
				}
				
				return;
			}
			
			CommandUtil.Execute(taldenoFriendsService.InitiateFriendRequestByBUID(friendAccount, onSuccess, onError));
		}
		
		public Friend GetFriendByAccountID(string friendAccountID)
		{
			return GetFriendByAccountID(new BEAMID(friendAccountID));
		}
		
		/// <summary>
		/// Returns null while the provider is not active or when the ID is unknown.
		/// </summary>
		public Friend GetFriendByAccountID(BEAMID friendAccountID)
		{
			if(!this.IsActive())
			{
				return null;
			}
			if(!friendsByBuid.ContainsKey(friendAccountID))
			{
				return null;
			}

			return friendsByBuid[friendAccountID];
		}
		
		public Friend GetBlockedUserByAccountID(string blockedUserID)
		{
			return GetBlockedUserByAccountID(new BEAMID(blockedUserID));
		}
		
		/// <summary>
		/// Linear scan with no active check; blockedUsers must already have been created by
		/// onTALDENOInitialized.
		/// </summary>
		public Friend GetBlockedUserByAccountID(BEAMID blockedUserID)
		{
			foreach(Friend blockedFriend in blockedUsers)
			{
				if(blockedFriend.AccountID.Equals(blockedUserID))
				{
					return blockedFriend;
				}
			}

			return null;
		}
		
		public void AcceptFriendRequest(FriendRequest requestToAccept)
		{
			// Only current friends count here, not pending requests; the refusal is shown as a
			// dialog instead of through callbacks.
			if(CurrentFriends.Count >= 150)
			{
				CommandUtil.Execute(ShowDialog.ShowDefaultDialog(
					new LocalizedString("social.acceptfriendrequest.TooManyFriendsError.title"),
					new LocalizedString("social.acceptfriendrequest.TooManyFriendsError.body", 150.ToString())
				));
				return;
			}
			
			taldenoFriendsService.AcceptFriendRequestByAccountID(requestToAccept.RequestingFriend.AccountID.ToString());
		}
		
		public void RejectFriendRequest(FriendRequest requestToReject)
		{
			CommandUtil.Execute(taldenoFriendsService.RejectFriendRequestByAccountID(
				requestToReject.RequestingFriend.AccountID));
		}
		
        /// <summary>
        /// After removing the friend, an open match is also checked. An observer with the friend's
        /// username is kicked. Otherwise, when the observer model reports IsObserving and Player1's
        /// name equals that username, the match is resigned. Both matches go by username, not by
        /// account ID.
        /// </summary>
        public void Unfriend(Friend removingFriend)
        {
	        CommandUtil.Execute(taldenoFriendsService.RemoveFriendByAccountID(
		        removingFriend.AccountID));
	        
	        // don't allow unfriended users to observe your match
	        HydraMatchData matchData = null;
	        if (Finder.TryFind(out matchData))
	        {
		        HydraObserverInfo observerInfo;
		        if (matchData.ObserverModel.TryFindObserver(removingFriend.Username, out observerInfo))
		        {
			        Finder.FindOrThrow<CommandExecutor>().Execute(
				        new KickMatchObservers(observerInfo));
		        }
		        else if (matchData.ObserverModel.IsObserving)
		        {
			        NameData playerName;
			        if (matchData.Entities.Player1.Player.TryGetOne<NameData>(out playerName) && playerName.Name == removingFriend.Username)
			        {
				        Finder.FindOrThrow<CommandExecutor>().Execute(
					        new ResignMatch(matchData.GameID));
			        }
		        }
	        }
        }
        
        /// <summary>
        /// The challenged Friend comes from the friends index, so it is null for an account that is
        /// not a friend. Listeners first get result NONE, and the coroutine later reports the final
        /// result.
        /// </summary>
        public void InitiateFriendChallenge(BEAMID friendToChallenge)
        {
        	AccountComponent account = Finder.FindOrThrow<AccountProvider>().Account;
        	
        	CurrentOutgoingFriendChallenge = new FriendChallenge(selfAsFriend, GetFriendByAccountID(friendToChallenge));
        	if(OnOutgoingChallengeChanged != null)
        	{
        		OnOutgoingChallengeChanged(CurrentOutgoingFriendChallenge, FriendChallengeResult.NONE);
        	}
        	
        	CommandUtil.Execute(processOutgoingChallenge());
        }

        /// <summary>
        /// The listed statuses refuse challenges outright; every other status refuses only while it
        /// counts as being in a match. Example: Battling reaches default, RichStatusPlayerInMatch
        /// returns true, so challenges are refused; NONE is allowed.
        /// </summary>
        public static bool RichStatusAllowsChallenges(RichStatus status)
        {
			switch(status)
			{
				case RichStatus.LoggingIn:
				case RichStatus.IntroLocked:
				case RichStatus.InQueue:
				case RichStatus.InStore:
				case RichStatus.DraftingASoloArenaDeck:
				case RichStatus.DraftingAVersusArenaDeck:
				case RichStatus.Rewards:
				case RichStatus.WatchingMovie:
				case RichStatus.ObservingAPracticeMatch:
				case RichStatus.ObservingABattle:
				case RichStatus.ObservingABattleInSoloArena:
				case RichStatus.ObservingABattleInVersusArena:
				case RichStatus.ObservingABattleInGauntlet:
					return false;
				default:
					return !RichStatusPlayerInMatch(status);
			}
        }
        
        public static bool RichStatusPlayerInMatch(RichStatus status)
        {
        	bool unused;
        	return RichStatusPlayerInMatch(status, out unused);
        }

        /// <summary>
        /// Private statuses set isMatchPrivate to true, public match statuses set it to false, and
        /// all others return false with isMatchPrivate false.
        /// </summary>
        public static bool RichStatusPlayerInMatch(RichStatus status, out bool isMatchPrivate)
        {
	        switch(status)
	        {
			    case RichStatus.PrivateBattlingInVersusArena:
			    case RichStatus.PrivateBattlingInSoloArena:
			    case RichStatus.PrivateBattling:
			    case RichStatus.PrivateInMatch:
			    case RichStatus.PrivatePractice:
			    case RichStatus.PrivateBattlingInGauntlet:
			    case RichStatus.PrivateBattlingInAStoryMatch:
				    isMatchPrivate = true;
				    return true;

		        case RichStatus.InMatch:
			    case RichStatus.Battling:
			    case RichStatus.BattlingInSoloArena:
			    case RichStatus.BattlingInVersusArena:
			    case RichStatus.Practicing:
			    case RichStatus.BattlingInGauntlet:
			    case RichStatus.BattlingInAStoryMatch:
				    isMatchPrivate = false;
				    return true;

		        default:
			        isMatchPrivate = false;
			        return false;
	        }
        }
        
        /// <summary>
        /// If a deck edit scene is open, its PreExit steps are run and yielded first so the scene
        /// can wind down before the challenge is sent.
        /// </summary>
        IEnumerator processOutgoingChallenge()
        {
			DeckEditScene editScene = Finder.TryFind<DeckEditScene>();
			if (editScene != null)
			{
				PreExit exitEndorse = new PreExit();
				foreach(var step in exitEndorse)
				{
					yield return step;
				}	
			}

        	// This command execution will block until we actually get a server-dispatched answer of some sort.
        	// It could in theory block forever waiting on an event that never comes, if you don't have a timeout
        	// on the command... but I'm not going to help you with that.
        	currentOutgoingChallengeCmd = new ChallengeFriendToMatch(CurrentOutgoingFriendChallenge);
        	// Yielding the executed command holds the coroutine until the command completes, so
        	// the lines after it run only once a result exists.
        	yield return CommandUtil.Execute(currentOutgoingChallengeCmd);
        	
        	// Unless there was an error or timeout, the challenge has been successful at this point; cleanup now!
        	if(OnOutgoingChallengeChanged != null)
        	{
        		OnOutgoingChallengeChanged(CurrentOutgoingFriendChallenge, currentOutgoingChallengeCmd.Result);
        	}
        	// Both fields are cleared only after listeners have received the result, so they can
        	// still read the challenge during the event.
        	currentOutgoingChallengeCmd = null;
        	CurrentOutgoingFriendChallenge = null;
        	
        	// After our current work is done, we want to make sure our data is updated.
        	UpdateAllData();
        }
        
        public void AcceptIncomingFriendChallenge()
        {
        	CommandUtil.Execute(processIncomingChallengeAcceptance());
        }
        
        /// <summary>
        /// Precondition: CurrentIncomingFriendChallenge is set; it is read at once and again after
        /// the PreExit steps.
        /// </summary>
        IEnumerator processIncomingChallengeAcceptance()
        {
			// Mark that we're actually doing our matchmaking thing and don't need deck management
			// to wait while we're waiting on a server response.
			CurrentIncomingFriendChallenge.WaitingOnResponse = false;

			DeckEditScene editScene = Finder.TryFind<DeckEditScene>();
			if (editScene != null)
			{
				PreExit exitEndorse = new PreExit();
				foreach(var step in exitEndorse)
				{
					yield return step;
				}
			}
			
			// Deck selection opens before the response command is created, so the command is built
			// from the challenge as it stands after the listeners have run.
			if(OnIncomingChallengeOpenDeckSelect != null)
			{
        		OnIncomingChallengeOpenDeckSelect(CurrentIncomingFriendChallenge);
			}

			currentIncomingChallengeResponseCmd = new RespondToFriendChallenge(CurrentIncomingFriendChallenge);
        	yield return CommandUtil.Execute(currentIncomingChallengeResponseCmd);
        	
        	// This concludes our incoming challenge handling session.
        	currentIncomingChallengeResponseCmd = null;
        	// The challenge is cleared only after the response command has finished.
        	CurrentIncomingFriendChallenge = null;
        	
        	// Update all data just to be safe.
        	UpdateAllData();
        }
        
        /// <summary>
        /// Precondition: an incoming challenge exists. The rejection is written straight to the
        /// session, and local state is cleared without waiting for the server.
        /// </summary>
        public void RejectIncomingFriendChallenge()
        {
        	var rejectMatchCmd = MatchmakingCommands.RejectMatchWithSpecificClient(CurrentIncomingFriendChallenge.MatchRequestPath,
        		CurrentIncomingFriendChallenge.Challenger.AccountID.AsAccountID);
        	
        	sessionProvider.Write(rejectMatchCmd);
        	
        	// For our book keeping, mark this canceled on our side of the pipe; we don't need to busy-wait for the server to round-trip back to us.
        	FriendChallenge rejectedChallenge = CurrentIncomingFriendChallenge;
        	currentIncomingChallengeResponseCmd = null;
        	CurrentIncomingFriendChallenge.Cancel(MatchRequestFailureType.Rejected);
        	CurrentIncomingFriendChallenge = null;
        	if(OnRejectIncomingChallenge != null)
        	{
        		OnRejectIncomingChallenge(rejectedChallenge);
        	}
        	
        	// We just probably rejected while somebody was asking for a match, so it's a good time to reload lists.
        	UpdateAllData();
        }
        
        /// <summary>
        /// Cancels whatever matchmaking request is current, not only a friend challenge.
        /// </summary>
        public void CancelOutgoingFriendChallenge()
        {
        	// This will drive OnOutgoingChallengeChanged to dispatch appropriately.
        	matchmakingProvider.CancelRequest();
        }
        
        /// <summary>
        /// Runs reject, remove and block in that order. SingleOrDefault compares the Friend objects
        /// by reference and throws if more than one request matches.
        /// </summary>
        public void BlockUser(Friend blockingUser)
        {
	        // If they are a pending friend request, equivalent to reject the friend request first before doing the energetic dance of
	        // deletion and blocking.
	        FriendRequest pendingReq = PendingFriendRequests.SingleOrDefault(r => r.RequestingFriend == blockingUser);
	        if(pendingReq != null)
	        {
		        RejectFriendRequest(pendingReq);
	        }

	        Friend friendToRemove = GetFriendByAccountID(blockingUser.AccountID);
	        if (friendToRemove != null)
	        {
		        CommandUtil.Execute(taldenoFriendsService.RemoveFriendByAccountID(blockingUser.AccountID));
	        }

	        // The refresh runs after the block command, but UpdateAllData is throttled, so it does
	        // nothing if a forced update ran within forceUpdateMinDeltaSecs.
	        CommandUtil.Execute(taldenoFriendsService.BlockAccountByID(blockingUser.AccountID)
		        .Then(new AtomicAction(UpdateAllData)));
        }
        
        public void UnblockUser(Friend blockedUser)
        {
        	CommandUtil.Execute(taldenoFriendsService.UnblockAccountByID(blockedUser.AccountID));
        }
        
        /// <summary>
        /// Forced refreshes are throttled: with a 15 s minimum and a last refresh at 40 s, calls
        /// before 55 s do nothing.
        /// </summary>
        public void UpdateAllData()
        {
        	if(!this.IsActive())
			{
				return;
			}
        	
			if(float.IsNaN(lastTimeForceUpdated) || Time.unscaledTime >= (lastTimeForceUpdated + forceUpdateMinDeltaSecs))
			{
				lastTimeForceUpdated = Time.unscaledTime;
				CommandUtil.Execute(taldenoFriendsService.UpdateAllData());
			}
        }
        
        /// <summary>
        /// An empty or null term yields nothing and calls neither callback. Results become fresh
        /// offline Friends, separate from any stored friend objects.
        /// </summary>
        public IEnumerator SearchForUsers(string searchTerm, Action<IList<Friend>> responseCallback, Action<ErrorInfo> errorCallback)
		{
			if(!string.IsNullOrEmpty(searchTerm))
			{
				yield return taldenoFriendsService.PerformUserSearch(searchTerm,
					delegate(List<Profile> profiles)
					{
						responseCallback(profiles.ConvertAll<Friend>(delegate(Profile profile)
								{	
									return generateFriend(profile, UserPresenceStatus.offline);
								}
							)
						);
					},
					delegate(ErrorInfo error)
					{
						errorCallback(error);
					
					});
			}
		}
		
		/// <summary>
		/// Replaces all three collections with new ones built from the service's first snapshot, so
		/// references taken earlier point at the old lists. A duplicate friend ID throws from the
		/// index's Add. initialized is set last, so CurrentState reports Uninitialized while the
		/// lists are being filled.
		/// </summary>
		void onTALDENOInitialized(IEnumerable<KeyValuePair<Friendship, Status>> friendsAndStatuses, 
						IEnumerable<Profile> blockedUserProfiles, IEnumerable<taldeno.FriendRequest> taldenoFriendRequests)
		{
			friends = new List<Friend>();
			friendsByBuid = new Dictionary<BEAMID, Friend>();
			foreach(KeyValuePair<Friendship, Status> friend in friendsAndStatuses)
			{
				addNewFriendToList(generateFriend(friend.Key.friend, friend.Value.PresenceStatus, friend.Value.presence_id));
			}
			
			blockedUsers = new List<Friend>();
			foreach(Profile blockedFriend in blockedUserProfiles)
			{
				Friend bf = generateFriend(blockedFriend, UserPresenceStatus.offline);
				bf.CurrentBlockedUserStatus = Friend.BlockedUserStatus.Blocked;
				blockedUsers.Add(bf);
			}
			
			friendRequests = new List<FriendRequest>();
			foreach(taldeno.FriendRequest request in taldenoFriendRequests)
			{
				Friend requestingFriend = generateFriend(request.requester, UserPresenceStatus.offline);
				
				FriendRequest newCardinalFriendRequest = new FriendRequest(requestingFriend);
				new DataComposition(newCardinalFriendRequest);

				friendRequests.Add(newCardinalFriendRequest);
			}
			
			// Post-initialization, we want to reset our "personal" status in case TALDENO has reset it internally.
			updatePersonalStatus(_currentPersonalPresenceStatus, _currentPersonalRichStatus);

			initialized = true;
			if(OnInitialized != null)
			{
				OnInitialized();
			}
		}
		
		/// <summary>
		/// A request is either auto-rejected, rejected because the challenger is not a friend, or
		/// stored as the current incoming challenge. The challenge is raised now, or queued while a
		/// scene is loading. Every path that passes the active check ends with a throttled refresh.
		/// </summary>
		void onIncomingMatchRequest(MatchRequested evt)
		{
			if(!this.IsActive())
			{
				return;
			}
			
			if(shouldAutoRejectIncomingMatchRequest(evt))
			{
				Debug.Log("CardinalSocialProvider::onIncomingMatchRequest - stack trace");
				rejectRequestedMatch(evt);
			}
			else
			{
				Friend challengingFriend = GetFriendByAccountID(new BEAMID(evt.OpponentID));
				Debug.Log("CardinalSocialProvider::onIncomingMatchRequest - stack trace");

				if(challengingFriend != null)
				{
					Debug.Log("CardinalSocialProvider::onIncomingMatchRequest - challengingFriend != null");
					FriendChallenge inboundChallenge = new FriendChallenge(challengingFriend, selfAsFriend, evt.Path);
					CurrentIncomingFriendChallenge = inboundChallenge;
					// WaitingOnResponse stays true until processIncomingChallengeAcceptance clears
					// it.
					CurrentIncomingFriendChallenge.WaitingOnResponse = true;
					
					// If we're in the middle of a scene load we can't rely on data being consistent,
					// hold onto the event until the loading's done
					if (DataProvider.Get<SceneChangeModel>().LoadingScene != null)
					{
						challengeEventsQueue.Enqueue(CurrentIncomingFriendChallenge);
					}
					else if(OnReceivedChallenge != null)
					{
						Debug.Log("CardinalSocialProvider::onIncomingMatchRequest - OnReceivedChallenge != null");
						OnReceivedChallenge(inboundChallenge);
					}
				}
				else
				{
					// Unable to look up the challenging friend; we will have to automatically fail this out.
					rejectRequestedMatch(evt);
				}
			}
			
			// We could be in a situation where we as a friendly warm-fuzzy receiver of match requests actually IGNORED one from someone
			// who we had timed out on... update that data!
			UpdateAllData();
		}
		
		/// <summary>
		/// Writes the rejection for the request's path and opponent directly to the session; no
		/// challenge state is touched.
		/// </summary>
		void rejectRequestedMatch(MatchRequested evt)
		{
			if(!this.IsActive())
			{
				return;
			}
			
			object rejectMatchCmd = MatchmakingCommands.RejectMatchWithSpecificClient(evt.Path, evt.OpponentID);
			sessionProvider.Write(rejectMatchCmd);
		}
		
		/// <summary>
		/// Only cancels the outgoing challenge; clearing the property is left to
		/// processOutgoingChallenge once its command returns.
		/// </summary>
		void handleMatchRequestRejected(MatchRequestWithSpecificClientFailed evt)
		{
			if(!this.IsActive())
			{
				return;
			}
			
			// Outbound challenge signal handling.
			if(CurrentOutgoingFriendChallenge != null)
			{
				CurrentOutgoingFriendChallenge.Cancel(MatchRequestFailureType.Rejected);
			}
			UpdateAllData();
		}
		
		/// <summary>
		/// An incoming challenge takes precedence over an outgoing one. The incoming side is fully
		/// cleared here and its result is reported, while the outgoing side is only cancelled.
		/// </summary>
		void handleMatchRequestRejected(MatchRequestRejected evt)
		{
			if(!this.IsActive())
			{
				return;
			}
			
			if(CurrentIncomingFriendChallenge != null)
			{
				FriendChallenge canceledChallenge = CurrentIncomingFriendChallenge;
				currentIncomingChallengeResponseCmd = null;
				CurrentIncomingFriendChallenge.Cancel(evt.FailureType);
				CurrentIncomingFriendChallenge = null;
				
				if(OnIncomingChallengeChanged != null)
				{
					// Failure types other than the three listed are reported as NONE.
					FriendChallengeResult corresponsingResult = FriendChallengeResult.NONE;
					switch(evt.FailureType)
					{
						case MatchRequestFailureType.Rejected:
							corresponsingResult = FriendChallengeResult.Rejected;
							break;
						
						case MatchRequestFailureType.Canceled:
							corresponsingResult = FriendChallengeResult.Canceled;
							break;
							
						case MatchRequestFailureType.Timeout:
							corresponsingResult = FriendChallengeResult.Timeout;
							break;
					}
					OnIncomingChallengeChanged(canceledChallenge, corresponsingResult);
				}
			}
			else if(CurrentOutgoingFriendChallenge != null)
			{
				CurrentOutgoingFriendChallenge.Cancel(evt.FailureType);
			}
			UpdateAllData();
		}
		
		/// <summary>
		/// Linear search over pending requests; returns null when none matches.
		/// </summary>
		FriendRequest getFriendRequestByAccountID(BEAMID accountID)
		{
			foreach(FriendRequest req in friendRequests)
			{
				if(req.RequestingFriend.AccountID == accountID)
				{
					return req;
				}
			}

			return null;
		}
		
		#region Custom serialize/deserialize logic
		/// <summary>
		/// Maps the service's four presence values; any other value throws.
		/// </summary>
		static Friend.FriendPresenceStatus getPresenceStatus(UserPresenceStatus presence)
		{
			switch(presence)
			{
				case UserPresenceStatus.online:
					return Friend.FriendPresenceStatus.Online;
					
				case UserPresenceStatus.dnd:
					return Friend.FriendPresenceStatus.DoNotDisturb;
					
				case UserPresenceStatus.offline:
					return Friend.FriendPresenceStatus.Offline;
					
				case UserPresenceStatus.idle:
					return Friend.FriendPresenceStatus.Idle;
			}
			
			throw new ArgumentOutOfRangeException(presence.ToString());
		}
		
		/// <summary>
		/// Null or empty gives NONE. Parsing ignores case, so "inqueue" gives InQueue; a name that
		/// matches no member makes Enum.Parse throw.
		/// </summary>
		static RichStatus getRichStatus(string richPresenceValue)
		{
			if(string.IsNullOrEmpty(richPresenceValue))
			{
				return RichStatus.NONE;
			}
			
			return (RichStatus)Enum.Parse(typeof(RichStatus), richPresenceValue, true);
		}
		
		/// <summary>
		/// Inverse of getPresenceStatus; FriendPresenceStatus.NONE, which selfAsFriend uses, is not
		/// mapped and throws.
		/// </summary>
		static UserPresenceStatus getTALDENOPresence(Friend.FriendPresenceStatus presenceStatus)
		{
			switch(presenceStatus)
			{
				case Friend.FriendPresenceStatus.Online:
					return UserPresenceStatus.online;
					
				case Friend.FriendPresenceStatus.Idle:
					return UserPresenceStatus.idle;
					
				case Friend.FriendPresenceStatus.DoNotDisturb:
					return UserPresenceStatus.dnd;
					
				case Friend.FriendPresenceStatus.Offline:
					return UserPresenceStatus.offline;
			}

			throw new ArgumentOutOfRangeException(presenceStatus.ToString());
		}
		
		/// <summary>
		/// Sends the enum member name, which getRichStatus parses back on the receiving side.
		/// </summary>
		static string getTALDENORichPresenceValue(RichStatus newRichStatus)
		{
			return newRichStatus.ToString();
		}
		
		static Friend generateFriend(Profile friendProfile, UserPresenceStatus presence, string richPresenceValue = null)
		{
			Friend generatedFriend = new Friend(new BEAMID(friendProfile.buid), friendProfile.username, getPresenceStatus(presence), getRichStatus(richPresenceValue));
			new DataComposition(generatedFriend);
			return generatedFriend;
		}
		
		void addNewFriendToList(Friend newFriend)
		{
			friends.Add(newFriend);
			friendsByBuid.Add(newFriend.AccountID, newFriend);
		}
		
		void removeFriendFromList(Friend existingFriend)
		{
			friends.Remove(existingFriend);
			friendsByBuid.Remove(existingFriend.AccountID);
		}
		
		/// <summary>
		/// Does nothing but warn while the service is null, which includes any property change made
		/// before Initialize has built it. The send is fired without waiting, then listeners are
		/// told and the heartbeat timer is reset.
		/// </summary>
		void updatePersonalStatus(Friend.FriendPresenceStatus newPresenceStatus, RichStatus newRichStatus)
		{
			if (taldenoFriendsService == null)
			{
				Debug.LogWarning("Can't update personal status because the friends service has been destroyed.");
				return;
			}
			CommandUtil.Execute(taldenoFriendsService.SetPersonalStatus(getTALDENOPresence(
				newPresenceStatus), getTALDENORichPresenceValue(newRichStatus)));
			
			if(OnPersonalStatusChanged != null)
			{
				OnPersonalStatusChanged();
			}

			lastTimeUpdatedStatus = Time.unscaledTime;
		}
		#endregion
		
		PollingModeRates getCurrentPollingModeRates()
		{
			return getPollingModeRates(CurrentPollingMode);
		}
		
		/// <summary>
		/// A NaN or non-positive minimum turns the global gate off. Otherwise polling is allowed
		/// once allPollingMinDeltaSecs have passed since the last poll or heartbeat.
		/// </summary>
		bool canDoAnyPolling()
		{
			if(float.IsNaN(allPollingMinDeltaSecs) || allPollingMinDeltaSecs <= 0)
			{
				return true;
			}
			
			if(float.IsNaN(lastTimeAnyUpdatePolled))
			{
				return true;
			}
			
			return Time.unscaledTime >= (lastTimeAnyUpdatePolled + allPollingMinDeltaSecs);
		}
		
		void onAnyPollingStarted()
		{
			lastTimeAnyUpdatePolled = Time.unscaledTime;
		}
		
		/// <summary>
		/// Per-mode rates in seconds, defaulting to 60 for friends, 300 for blocked users and 60
		/// for requests; 0 or less disables that poll.
		/// </summary>
		[Serializable]
		public class PollingModeRates
		{
			public PollingMode PollingMode;
			public float PollFriendsListSecs = 60;
			public float PollBlockedUsersListSecs = 60 * 5;
			public float PollFriendRequestsSecs = 60 * 1;
		}
		
		/// <summary>
		/// None gets an all-zero set, so no list ever polls. Any other mode uses the first
		/// configured entry with that mode and throws when none exists.
		/// </summary>
		PollingModeRates getPollingModeRates(PollingMode pollingMode)
		{
			if(pollingMode == PollingMode.None)
			{
				// If there is no polling mode, return a data structure with zero-timeout polling rates to trigger the correct polling
				// behavior of NEVER POLLING for this provider.
				return new PollingModeRates()
				{
					PollBlockedUsersListSecs = 0,
					PollFriendRequestsSecs = 0,
					PollFriendsListSecs = 0
				};
			}
			
			foreach(var ratesCandidate in pollingModeRates)
			{
				if(ratesCandidate.PollingMode == pollingMode)
				{
					return ratesCandidate;
				}
			}
			
			throw new Exception("No polling rates set for " + pollingMode);
		}
		
		/// <summary>
		/// The checks run in this order and the first that holds rejects the request: DND or
		/// Offline presence, a rich status that refuses challenges, battle lock, a challenge
		/// already in progress, either feature switch closed, being in a match or queue, or being
		/// in the store.
		/// </summary>
		bool shouldAutoRejectIncomingMatchRequest(MatchRequested evt)
		{
			switch(CurrentPersonalPresenceStatus)
			{
				case Friend.FriendPresenceStatus.DoNotDisturb:
				case Friend.FriendPresenceStatus.Offline:
					return true;
			}
			
			if(!RichStatusAllowsChallenges(CurrentPersonalRichStatus))
			{
				return true;
			}
			
			if(featureLocks.BattleLocked)
			{
				return true;
			}
			
			if(CurrentIncomingFriendChallenge != null || CurrentOutgoingFriendChallenge != null)
			{
				return true;
			}
			
			if(!bulwark.GetStatus("socialfeature").Open)
			{
				return true;
			}
			
			if(!bulwark.GetStatus("Matchfriendfeature").Open)
			{
				return true;
			}
			
			if(SocialUtil.IsPlayerCurrentlyInMatch(matchmakingProvider))
			{
				return true;
			}
			
			if(SocialUtil.IsPlayerCurrentlyWaitingInQueue(matchmakingProvider))
			{
				return true;
			}
			
			if(SocialUtil.IsPlayerCurrentlyInStore(DataProvider.Get<SceneChangeModel>()))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Through the chat interface, sending is allowed for every account, while the public
		/// BEAMID overload requires the Active state.
		/// </summary>
		bool IPrivateChatMessageEndorser.CanSendMessagesToAccount(AccountID accountID)
		{
			return true;
		}

		public bool CanSendMessagesToAccount(BEAMID accountID)
		{
			return CurrentState == SocialProviderState.Active;
		}

		/// <summary>
		/// Converts the chat account ID and defers to the BEAMID overload.
		/// </summary>
		bool IPrivateChatMessageEndorser.CanSeeMessagesFromAccount(AccountID accountID)
		{
			return CanSeeMessagesFromAccount(new BEAMID(accountID));
		}

		public bool CanSeeMessagesFromAccount(BEAMID accountID)
		{
			// Messages are visible only while the provider is Active and the account is not in the
			// blocked list.
			return CurrentState == SocialProviderState.Active && !blockedUsers.Select(x => x.AccountID).Contains(accountID);
		}
		
		public enum PollingMode
		{
			None  		/* Don't poll ever? Why are you asking for this SocialProvider? */,
			Passive 	/* Poll every minute or so to keep as an online status on list, let invites slop */,
			Active 		/* "We're online" invites friends matching...? */
		}
		
		/// <summary>
		/// Raises OnReceivedChallenge again for the challenge still held as current; the queue is
		/// left untouched.
		/// </summary>
		public void RunSocialSync() {
			if ((OnReceivedChallenge != null) && (CurrentIncomingFriendChallenge != null)) {
				OnReceivedChallenge(CurrentIncomingFriendChallenge);
			}
		}
		
		/// <summary>
		/// Calls compile away unless INTERNAL is defined, and even then print only when
		/// Prefs.DebugSocial is set.
		/// </summary>
		[System.Diagnostics.Conditional("INTERNAL")]
		private void log(string msg)
		{
			if (Prefs.DebugSocial)
			{
				UnityEngine.Debug.Log(msg);
			}
		}
    }
}
