/*
 * Keeps a local copy of a user's friends, their presence, incoming friend requests and blocked
 * users, all read from an HTTP friends service, and reports changes through C# events. The
 * constructor runs a chained setup: the friends list first, then statuses for those friends, then
 * incoming requests capped by the friend count, then the blocked list and sent requests, and
 * finally OnInitialized. The refresh methods fetch fresh lists, compare them with the lastSeen
 * snapshots, raise add and remove events, and then replace the snapshots in place. Actions such as
 * blocking, unfriending or accepting post to an endpoint and, on success, rerun UpdateAllData.
 * Every request goes through sendHTTPGetQuery or sendHTTPPostQuery, which attach the session
 * headers and turn failures into ErrorInfo codes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.account;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.networking.commands;
using solnerex.core.util;
using UnityEngine;

namespace cardinal.src.social.provider.taldeno {
    public class TALDENOFriendsService {
        /// <summary>
        /// Marks this product's presence entries: getReportedStatusFromStatusListItem prefers the
        /// entry with this id, and SetPersonalStatus puts it on the status it posts.
        /// </summary>
        private const string CRDL_TALDENO_PRODUCT_ID = "TESL";
        private const int UNKNOWN_TALDENO_FRIENDS_API_ERROR = 4100000;
        /// <summary>
        /// Code given when a request succeeds at the HTTP level but its body cannot be read as the
        /// expected response shape.
        /// </summary>
        private const int TALDENO_FRIENDS_API_PARSING_ERROR = 4100001;
        /// <summary>
        /// Added to the HTTP status code of a failed request, so the status stays readable in the
        /// last digits; for example, a 404 becomes 4200404.
        /// </summary>
        private const int TALDENO_FRIENDS_API_SERVER_ERROR_PREFIX = 4200000;

        /// <summary>
        /// Raised at the end of the constructor chain with the status dictionary (as key/value
        /// pairs), the blocked profiles and the incoming requests.
        /// </summary>
        public event System.Action<IEnumerable<KeyValuePair<Friendship, Status>>, IEnumerable<Profile>, IEnumerable<FriendRequest>> OnInitialized;
        /// <summary>
        /// Raised by UpdateFriendsList for each friendship in the new list that was not in the
        /// previous snapshot, with its stored status or offline.
        /// </summary>
        public event System.Action<Friendship, Status> OnFriendAdded;
        /// <summary>
        /// Raised by UpdateFriendsList for each friendship missing from the freshly fetched list.
        /// </summary>
        public event System.Action<Friendship> OnFriendRemoved;
        /// <summary>
        /// Raised only for friends that already have a stored status and whose fetched status
        /// differs from it.
        /// </summary>
        public event System.Action<Friendship, Status> OnFriendStatusChanged;
        /// <summary>
        /// Raised by UpdateBlockedList for each profile in the fetched list that was not blocked
        /// before.
        /// </summary>
        public event System.Action<Profile> OnBlockedUserAdded;
        /// <summary>
        /// Raised by UpdateBlockedList for each previously blocked profile missing from the fetched
        /// list.
        /// </summary>
        public event System.Action<Profile> OnBlockedUserRemoved;
        /// <summary>
        /// Raised by updateFriendRequests for each request that was not in the previous snapshot.
        /// </summary>
        public event System.Action<FriendRequest> OnReceivedFriendRequest;
        /// <summary>
        /// Raised both when a refresh no longer contains a request and when removeFriendRequest
        /// drops one locally on accept.
        /// </summary>
        public event System.Action<FriendRequest> OnRemovedIncomingFriendRequest;
        /// <summary>
        /// Only innerLog feeds this event, and calls to innerLog exist only in builds that define
        /// INTERNAL.
        /// </summary>
        public event System.Action<string> OnLoggingEvent;
        /// <summary>
        /// Only innerLogWarning feeds this event, and that method is also conditional on INTERNAL.
        /// </summary>
        public event System.Action<string> OnLoggingWarningEvent;
        /// <summary>
        /// innerLogError is not conditional, so initialization failures reach this event in every
        /// build.
        /// </summary>
        public event System.Action<string> OnLoggingErrorEvent;

        /// <summary>
        /// Root address that buildEndpointUrl joins with endpoint paths, adding a slash if one is
        /// missing.
        /// </summary>
        private string baseURL;
        /// <summary>
        /// Snapshot of the last fetched friends list. Each refresh is compared against it,
        /// getCurrentFriendStatuses reads the buids to query from it, and its count sets the
        /// friend-request cap.
        /// </summary>
        private HashSet<Friendship> lastSeenFriends;
        /// <summary>
        /// Snapshot of blocked profiles. UpdateBlockedList replaces it in place, and
        /// BlockAccountByID searches it to skip blocking an account twice.
        /// </summary>
        private HashSet<Profile> lastSeenBlockedUsers;
        /// <summary>
        /// Snapshot of incoming requests. removeFriendRequest drops an entry as soon as it is
        /// accepted locally, before the server confirms.
        /// </summary>
        private HashSet<FriendRequest> lastSeenFriendRequests;
        /// <summary>
        /// Filled only during initialization, from the sent-requests endpoint.
        /// </summary>
        private HashSet<SentFriendRequest> pendingSentFriendRequests;
        /// <summary>
        /// Maps a friend's buid to its Friendship so status replies can be matched back.
        /// UpdateFriendsList keeps it in step with lastSeenFriends by removing and adding the
        /// differences.
        /// </summary>
        private Dictionary<string, Friendship> friendshipsByBuid;
        /// <summary>
        /// Latest presence for each friendship. Status fetches add or overwrite entries, and this
        /// same dictionary object is handed to OnInitialized.
        /// </summary>
        private Dictionary<Friendship, Status> statusByFriendship;
        /// <summary>
        /// True while a batch-accept coroutine is waiting, so further accept calls only extend the
        /// wait instead of starting another coroutine.
        /// </summary>
        private bool loadingAcceptedFriendRequests;
        /// <summary>
        /// The Time.time value the batch-accept coroutine waits for; each accept call moves it 0.25
        /// seconds past the current time.
        /// </summary>
        private float requestInterval;
        /// <summary>
        /// How many incoming requests may still be shown: 150 minus the friend count, so 120
        /// friends leave 30. getCurrentFriendRequests uses it as the quota while fetching pages.
        /// </summary>
        private int remainingViewableFriendRequests;
        /// <summary>
        /// Sent in the x-friends-session-id header of every request.
        /// </summary>
        private string friendsSessionID;
        /// <summary>
        /// Computed once in the constructor and sent as the x-src-fp header.
        /// </summary>
        private string deviceFingerprint;
        /// <summary>
        /// Buids queued for the next batch accept; cleared as soon as a batch is taken.
        /// </summary>
        private HashSet<string> acceptedFriendsSet = new HashSet<string>();
        /// <summary>
        /// Set by each initialization error callback; stays NONE while every step succeeds.
        /// </summary>
        public ErrorInfo fatalError = ErrorInfo.NONE;

        public TALDENOFriendsService ( string baseURL, string friendsSessionID ) {
            this.baseURL = baseURL;
            this.friendsSessionID = friendsSessionID;
            this.deviceFingerprint = TALDENOSocialFingerprintUtil.CalculateDeviceFingerprint();

            // The steps must run in this order: the status fetch and the request cap read
            // lastSeenFriends from the first step, and OnInitialized passes on what the later
            // steps stored. A Validate check on FatalError, which each step's error callback sets,
            // sits between every step and the next.
            CommandUtil.Execute( this.initializeFriendsList()
                .Validate( cmd => FatalError )
                .ThenMaybe( this.initializeFriendStatuses() )
                .Validate<IFailable>( cmd => FatalError )
                .ThenMaybe( this.initializeFriendRequestsList() )
                .Validate<IFailable>( cmd => FatalError )
                .ThenMaybe( this.initializeBlockedList() )
                .Validate<IFailable>( cmd => FatalError )
                .ThenMaybe( this.initializeRemainingSentFriendsRequest() )
                .Validate<IFailable>( cmd => FatalError )
                .ThenMaybe( this.fireOnInitializedEvent() ) );
        }

        /// <summary>
        /// Read-only view of fatalError, used by the Validate checks in the constructor chain.
        /// </summary>
        public ErrorInfo FatalError {
            get {
                return fatalError;
            }
        }

        /// <summary>
        /// Reads every page of the friends list, asking for 50 on the first request, then rebuilds
        /// both lastSeenFriends and the buid index from the combined result.
        /// </summary>
        private IEnumerator initializeFriendsList () {
            System.Action<FriendsResponse> friendsListCallback = delegate ( FriendsResponse friendsResponse ) {
                this.lastSeenFriends = new HashSet<Friendship>( friendsResponse.friend_list );
                this.friendshipsByBuid = new Dictionary<string, Friendship>();
                foreach ( var friendship in lastSeenFriends ) {
                    // Uses indexer assignment, so a repeated buid keeps the later friendship
                    // instead of throwing.
                    this.friendshipsByBuid[friendship.friend.buid] = friendship;
                }
            };
            System.Action<ErrorInfo> errorCallback = delegate ( ErrorInfo error ) {
                this.innerLogError( "Fatal friends list init error: " + error );
                // Storing the error here is what the constructor's next Validate check reads.
                fatalError = error;
            };

            yield return getCurrentFriendsList( friendsListCallback, errorCallback,
                new Dictionary<string, string> { { "count", "50" } } );
        }

        private IEnumerator initializeFriendStatuses () {
            // The dictionary is created even when there are no friends, so later refreshes and
            // OnInitialized always have one to use.
            this.statusByFriendship = new Dictionary<Friendship, Status> ( this.lastSeenFriends.Count );
            if ( this.lastSeenFriends.Count == 0 ) {
                yield break;
            }

            // Status replies arrive one StatusListItem at a time and are matched back to
            // friendships through the buid index built by initializeFriendsList.
            yield return getCurrentFriendStatuses( null, delegate ( StatusListItem statusListItem ) {
                    Friendship friendship = this.getFriendshipByBuid( statusListItem.buid );
                    Status reportedStatus = this.getReportedStatusFromStatusListItem( statusListItem );

                    this.statusByFriendship.Add( friendship, reportedStatus );
                },
                delegate ( ErrorInfo error ) {
                    this.innerLogError( "Fatal friends statuses init error: " + error );
                    fatalError = error;
                } );
        }

        /// <summary>
        /// Reads every page of blocked users and stores them as the blocked snapshot.
        /// </summary>
        IEnumerator initializeBlockedList () {
            yield return CommandUtil.Execute(
                this.getBlockedUsers(
                    delegate ( List<Profile> blockedProfiles ) {
                        this.lastSeenBlockedUsers = new HashSet<Profile>( blockedProfiles );
                    },
                    delegate ( ErrorInfo error ) {
                        this.innerLogError( "Fatal blocked list init error: " + error );
                        fatalError =  error;
                    } ) );
        }

        private IEnumerator initializeFriendRequestsList () {
            // Same cap as UpdateFriendRequests. With 150 or more friends, no requests are fetched,
            // but an empty snapshot is still stored so later comparisons have a set to work on.
            remainingViewableFriendRequests = 150 - this.lastSeenFriends.Count;
            if ( remainingViewableFriendRequests <= 0 ) {
                this.lastSeenFriendRequests = new HashSet<FriendRequest>();

                yield break;
            }

            System.Action<FriendRequestsResponse> friendRequestsCallback = delegate ( FriendRequestsResponse response ) {
                this.lastSeenFriendRequests = new HashSet<FriendRequest>( response.requests_list );
            };
            System.Action<ErrorInfo> errorCallback = delegate ( ErrorInfo error ) {
                this.innerLogError( "Fatal friend requests init error: " + error );
                fatalError = error;
            };

            // The count parameter asks for at most the remaining quota on the first page;
            // getCurrentFriendRequests also trims each page to that quota.
            yield return CommandUtil.Execute( getCurrentFriendRequests( friendRequestsCallback, errorCallback,
                new Dictionary<string, string> { { "count", remainingViewableFriendRequests.ToString() } } ) );
        }

        /// <summary>
        /// Stores the outgoing requests still pending. Only one request is made, because
        /// getSentFriendRequests does not follow start_keys.
        /// </summary>
        private IEnumerator initializeRemainingSentFriendsRequest () {
            yield return CommandUtil.Execute(
                getSentFriendRequests(
                    delegate ( SentFriendRequestsResponse response ) {
                        this.pendingSentFriendRequests = new HashSet<SentFriendRequest>( response.requests_list );
                    },
                    delegate ( ErrorInfo error ) {
                        this.innerLogError( "Fatal sent friend requests init error: " + error );
                        fatalError = error;
                    } ) );
        }

        private IEnumerator fireOnInitializedEvent () {
            if ( this.OnInitialized != null ) {
                // statusByFriendship is passed as a reference to the live dictionary, so a handler
                // that keeps it sees later status updates.
                this.OnInitialized( statusByFriendship, this.lastSeenBlockedUsers, this.lastSeenFriendRequests );
            }

            yield break;
        }

        /// <summary>
        /// Refreshes the friends list and statuses, then raises events for the differences. The
        /// buid index and lastSeenFriends are updated before statuses are fetched, because
        /// getCurrentFriendStatuses queries the buids in lastSeenFriends and the status callback
        /// looks friendships up in the index.
        /// </summary>
        public IEnumerator UpdateFriendsList () {
            //get new friends list
            List<Friendship> newFriendsList = null;
            // Set only in the success callback, so a failed fetch leaves the snapshot and index
            // untouched and raises no events.
            bool listUpdateSucceeded = false;
            {
                var getListCmd = this.getCurrentFriendsList(
                                        delegate ( FriendsResponse response ) {
                                            listUpdateSucceeded = true;
                                            newFriendsList = response.friend_list;
                                        },
                                        delegate ( ErrorInfo errorMsg ) {
                                            listUpdateSucceeded = false;
                                        } ).AsCommand();
                yield return CommandUtil.Execute( getListCmd );
            }

            if ( !listUpdateSucceeded ) {
                yield break;
            }

            // Removed means old snapshot minus new list, using Friendship equality. For example,
            // old {A,B} and new {B,C} give removed {A} and, below, added {C}.
            HashSet<Friendship> removedFriends = new HashSet<Friendship>( this.lastSeenFriends );
            //remove all new friends from remove list
            removedFriends.ExceptWith( newFriendsList );

            foreach ( var friend in removedFriends ) {
                // Removed friends leave the index so later status replies cannot resolve to them.
                this.friendshipsByBuid.Remove( friend.friend.buid );
            }

            HashSet<Friendship> addedFriends = new HashSet<Friendship>( newFriendsList );
            //remove all old friends from new friends list
            addedFriends.ExceptWith( this.lastSeenFriends );

            foreach ( var friend in addedFriends ) {
                this.friendshipsByBuid.Add( friend.friend.buid, friend );
            }

            //store new lastSeen
            this.lastSeenFriends.Clear();
            // The snapshot is refilled in place rather than replaced with a new set.
            this.lastSeenFriends.UnionWith( newFriendsList );

            //Get latest friend statuses
            yield return getCurrentFriendStatuses(
                    null,
                    delegate ( StatusListItem response ) {
                        // The lookup succeeds for any buid in lastSeenFriends, because the index
                        // was brought in step just above.
                        Friendship friendship = this.friendshipsByBuid[response.buid];
                        Status reportedStatus = this.getReportedStatusFromStatusListItem( response );

                        // A friendship with no stored status, usually one just added, is recorded
                        // without an event; OnFriendAdded reports it afterwards.
                        if ( !this.statusByFriendship.ContainsKey( friendship ) ) {
                            this.statusByFriendship[friendship] = reportedStatus;
                        } else {
                            if ( !this.statusByFriendship[friendship].Equals( reportedStatus ) ) {
                                this.statusByFriendship[friendship] = reportedStatus;
                                // The change event fires only for friendships in the new list;
                                // otherwise the stored status changes without notice.
                                if ( newFriendsList.Contains( friendship ) && this.OnFriendStatusChanged != null ) {
                                    this.OnFriendStatusChanged( friendship, reportedStatus );
                                }
                            }
                        }
                    },
                    delegate ( ErrorInfo errorMsg ) {
                    } );

            // Removal events come after all status-change events from the fetch and before the
            // addition events.
            if ( this.OnFriendRemoved != null ) {
                foreach ( Friendship f in removedFriends ) {
                    this.OnFriendRemoved( f );
                }
            }

            if ( this.OnFriendAdded != null ) {
                foreach ( Friendship f in addedFriends ) {
                    // A new friend whose status fetch failed or was skipped is reported, and
                    // stored, as offline.
                    Status addedStatus;
                    if ( !this.statusByFriendship.TryGetValue( f, out addedStatus ) ) {
                        addedStatus = this.statusByFriendship[f] = new Status { status = EnumUtil.GetName( UserPresenceStatus.offline ) };
                    }
                    this.OnFriendAdded( f, addedStatus );
                }
            }
        }

        /// <summary>
        /// Reads every blocked page, raises removal events for profiles no longer blocked, then
        /// addition events for newly blocked ones, and finally refills the snapshot in place. A
        /// failed fetch changes nothing.
        /// </summary>
        public IEnumerator UpdateBlockedList () {
            //Get all blocked users
            bool requestSucceeded = false;
            List<Profile> newBlockedUsers = null;
            yield return getBlockedUsers(
                        delegate ( List<Profile> blockedProfiles ) {
                            requestSucceeded = true;
                            newBlockedUsers = blockedProfiles;
                        },
                        delegate ( ErrorInfo errorMsg ) {
                        } );

            if ( !requestSucceeded ) {
                yield break;
            }

            //unblocked users
            HashSet<Profile> removedBlockedUsers = new HashSet<Profile>( this.lastSeenBlockedUsers );
            // For example, old {X,Y} and new {Y,Z} report X as unblocked here and Z as newly
            // blocked below.
            removedBlockedUsers.ExceptWith( newBlockedUsers );

            if ( this.OnBlockedUserRemoved != null ) {
                foreach ( Profile u in removedBlockedUsers ) {
                    this.OnBlockedUserRemoved( u );
                }
            }

            //blocked users
            HashSet<Profile> addedBlockedUsers = new HashSet<Profile>( newBlockedUsers );
            addedBlockedUsers.ExceptWith( this.lastSeenBlockedUsers );

            if ( this.OnBlockedUserAdded != null ) {
                foreach ( Profile u in addedBlockedUsers ) {
                    this.OnBlockedUserAdded( u );
                }
            }

            //update last seen list
            this.lastSeenBlockedUsers.Clear();
            this.lastSeenBlockedUsers.UnionWith( newBlockedUsers );
        }

        public IEnumerator UpdateFriendRequests() {
            // Same 150-minus-friends cap as initialization. When the quota is used up, the method
            // returns without touching the request snapshot, so no removal events are raised.
            remainingViewableFriendRequests = 150 - this.lastSeenFriends.Count;
            if ( remainingViewableFriendRequests <= 0 ) {

                yield break;
            }

            System.Action<FriendRequestsResponse> friendRequestsCallback = delegate ( FriendRequestsResponse response ) {
                // Compares the combined, trimmed list against the snapshot and raises events.
                updateFriendRequests( response.requests_list );
            };
            System.Action<ErrorInfo> errorCallback = delegate ( ErrorInfo errorMsg ) {
            };

            // Fetch errors are ignored and the snapshot stays as it was.
            yield return getCurrentFriendRequests( friendRequestsCallback, errorCallback,
                new Dictionary<string, string> { { "count", remainingViewableFriendRequests.ToString() } } );
        }

        /// <summary>
        /// Searches by term and sends a request only for an unambiguous match. The checks run in
        /// order: a blocked-username match, then an empty result, then the email rule, then an
        /// exact username match. onFailure receives a localized message with the term, and onError
        /// receives search failures.
        /// </summary>
        public IEnumerator InitiateFriendRequest ( string friendSearchTerm, System.Action onSuccess, System.Action<LocalizedString> onFailure, System.Action<ErrorInfo> onError ) {
            yield return this.PerformUserSearch( friendSearchTerm, delegate ( List<Profile> userSearchResults ) {
                //Check if contains blocked user
                var provider = Finder.FindOrThrow<CardinalSocialProvider>();
                var blockedUsers = provider.CurrentBlockedUsers;
                var containBlockedUser = false;
                foreach ( var b in blockedUsers ) {
                    if ( string.Equals( b.Username, friendSearchTerm, System.StringComparison.OrdinalIgnoreCase ) ) {
                        containBlockedUser = true;
                        break;
                    }
                }

                if ( containBlockedUser ) {
                    if ( onFailure != null ) {
                        onFailure( new LocalizedString( "social.sendfriendrequest.CannotAddBlockedUser.body", friendSearchTerm ) );
                    }
                } else if ( userSearchResults.Count == 0 ) {
                    if ( onFailure != null ) {
                        onFailure( new LocalizedString( "social.sendfriendrequest.NoSearchResults.body", friendSearchTerm ) );
                    }
                } else if ( isStringAnEmailAddress( friendSearchTerm ) ) {
                    // For email addresses, we only issue a friend request if there is an exact (and only one) search result.
                    if ( userSearchResults.Count == 1 ) {
                        // The single result's buid is sent a friend request directly.
                        CommandUtil.Execute( this.InitiateFriendRequestByBUID( new BEAMID( userSearchResults[0].buid ), onSuccess, onError ) );
                    } else if( onFailure != null ) {
                        onFailure( new LocalizedString( "social.sendfriendrequest.NoExactEmailMatch.body", friendSearchTerm ) );
                    }
                } else {
                    //for non-email, we only send friend request if it matches a username exactly.
                    string lowerCasedSearchTerm = friendSearchTerm.ToLower();
                    BEAMID friendAccountID = null;

                    foreach ( var response in userSearchResults ) {
                        // For some reason, we get null username sometimes for accounts with no username.
                        if ( !string.IsNullOrEmpty( response.username ) && response.username.ToLower() == lowerCasedSearchTerm ) {
                            friendAccountID = new BEAMID( response.buid );
                            break;
                        }
                    }

                    if ( friendAccountID != null ) {
                        // Sends to the matched buid, passing the success and error callbacks
                        // straight through.
                        CommandUtil.Execute( this.InitiateFriendRequestByBUID( friendAccountID, onSuccess, onError ) );
                    } else if ( onFailure != null ) {
                        onFailure( new LocalizedString( "social.sendfriendrequest.NoExactUsernameMatch.body", friendSearchTerm ) );
                    }
                }
            }, delegate ( ErrorInfo error ) {
                if ( onError != null ) {
                    onError( error );
                }
            } );
        }

        /// <summary>
        /// Posts one buid to friends/requests; both callbacks are optional.
        /// </summary>
        public IEnumerator InitiateFriendRequestByBUID ( BEAMID friendAccountID,
                                                         System.Action onSuccess = null,
                                                         System.Action<ErrorInfo> onError = null ) {
            yield return this.sendHTTPPostQuery<BUIDsPostData, EmptyResponse> (
                    "friends/requests",
                    new BUIDsPostData( friendAccountID.ToString() ),
                    delegate ( EmptyResponse response ) {
                        if ( onSuccess != null ) {
                            onSuccess() ;
                        }
                    },
                    delegate ( ErrorInfo errorMessage ) {
                        if ( onError != null ) {
                            onError( errorMessage );
                        }
                    } );
        }

        /// <summary>
        /// Posts the unfriend and, on success, reruns UpdateAllData so the removal is reported
        /// through OnFriendRemoved. Failures are ignored.
        /// </summary>
        public IEnumerator RemoveFriendByAccountID ( BEAMID accountID ) {
            yield return this.sendHTTPPostQuery<BUIDsPostData, EmptyResponse>(
                    "friends/unfriend",
                    new BUIDsPostData( accountID.ToString() ),
                    delegate( EmptyResponse response ) {
                        CommandUtil.Execute( this.UpdateAllData() );
                    },
                    delegate ( ErrorInfo errorMsg ) {
                    } );
        }

        public void AcceptFriendRequestByAccountID ( string friendRequesterAccountID ) {
            // Friend requests may arrive in batches, so instead of sending out a request to BEAM as soon
            // as a call to accept a friend request is triggered, we wait to see if more friend requests
            // are coming soon after. To accomplish this, we keep track of the accepted requests in a HashSet
            // until the waiting interval has passed with no new call to accept requests.
            this.acceptedFriendsSet.Add( friendRequesterAccountID );
            // The request leaves the local snapshot at once, raising
            // OnRemovedIncomingFriendRequest before the server is contacted.
            this.removeFriendRequest( friendRequesterAccountID );

            // Reset the waiting period since there's a new friend request to accept.
            this.requestInterval = Time.time + 0.25f;
            // Only the first call in a burst starts the coroutine. For example, calls at 1.0s and
            // 1.1s move the deadline to 1.35s, and both buids go out in one post.
            if ( !this.loadingAcceptedFriendRequests ) {
                this.loadingAcceptedFriendRequests = true;
                Finder.FindOrThrow<CommandExecutor>().Execute( this.AcceptFriendRequestByAccountID() );
            }
        }

        /// <summary>
        /// Batch sender started by the string overload. It waits out the debounce deadline, then
        /// accepts every queued buid in one post.
        /// </summary>
        public IEnumerator AcceptFriendRequestByAccountID () {
            // Wait until the waiting interval is over since it's been reset when
            // AcceptFriendRequestByAccountID is called.
            while ( Time.time < requestInterval ) {
                // Yielding null waits one frame between checks.
                yield return null;
            }

            //Send the accepted friend requests to BEAM
            string[] requestList = this.acceptedFriendsSet.ToArray();
            this.loadingAcceptedFriendRequests = false;
            this.acceptedFriendsSet.Clear();

            yield return acceptOrRejectFriendRequest(
                requestList,
                true,
                delegate() {
                    // Success refreshes all lists so the new friends are reported through
                    // OnFriendAdded; failures are ignored.
                    CommandUtil.Execute( this.UpdateAllData() );
                },
                delegate ( ErrorInfo errorMsg ) {
            } );
        }

        /// <summary>
        /// Blocks a buid and then reruns UpdateAllData. No request is sent when the buid is already
        /// in lastSeenBlockedUsers, and post failures are ignored.
        /// </summary>
        public IEnumerator BlockAccountByID ( BEAMID blockingAccountID ) {
            var blockingAccountIDStr = blockingAccountID.ToString();

            //This should have been handled on the VUI side, but it doesn't hurt to check it here just
            //on the off-chance that the blocking account id is already in the block list.
            foreach ( var blockedUser in lastSeenBlockedUsers ) {
                if ( blockedUser.buid == blockingAccountIDStr ) {
                    // The account is already blocked, so do not error out or do anything.
                    yield break;
                }
            }

            //Block the user and update all data for this user.
            yield return CommandUtil.Execute( this.sendHTTPPostQuery<BUIDsPostData, EmptyResponse> (
                                                    "friends/block",
                                                    new BUIDsPostData( blockingAccountID.ToString() ),
                                                    delegate ( EmptyResponse response ) {
                                                        // The refresh is what raises OnBlockedUserAdded for
                                                        // the newly blocked account.
                                                        CommandUtil.Execute( this.UpdateAllData() );
                                                    },
                                                    delegate ( ErrorInfo errorMsg ) {
                                                    } )
                                            );
        }

        /// <summary>
        /// Unblocks a buid and refreshes all lists on success; unlike blocking, it does not first
        /// check the local snapshot.
        /// </summary>
        public IEnumerator UnblockAccountByID ( BEAMID unblockingAccountID ) {
            yield return CommandUtil.Execute( this.sendHTTPPostQuery<BUIDsPostData, EmptyResponse>(
                                                   "friends/unblock",
                                                   new BUIDsPostData( unblockingAccountID.ToString() ),
                                                   delegate ( EmptyResponse response ) {
                                                       CommandUtil.Execute( this.UpdateAllData() );
                                                   },
                                                   delegate ( ErrorInfo errorMsg ) {
                                                   } )
                                           );
        }

        /// <summary>
        /// Rejects a single requester through the shared accept/reject helper and refreshes all
        /// lists on success.
        /// </summary>
        public IEnumerator RejectFriendRequestByAccountID ( BEAMID friendRequesterAccountID ) {
            yield return acceptOrRejectFriendRequest(
                new string[] { friendRequesterAccountID.ToString() },
                false,
                delegate() {
                    CommandUtil.Execute( this.UpdateAllData() );
                },
                delegate ( ErrorInfo errorMsg ) {
                } );
        }

        /// <summary>
        /// Publishes this user's presence: the enum name as the status, this product's id, and the
        /// given rich-presence value. The reply is not used and errors are ignored.
        /// </summary>
        public IEnumerator SetPersonalStatus ( UserPresenceStatus newPresence, string richPresenceValue ) {
            string endpoint = "friends/status";
            Status post = new Status {
                product_id = CRDL_TALDENO_PRODUCT_ID,
                status = EnumUtil.GetName( newPresence ),
                presence_id = richPresenceValue,
            };

            yield return this.sendHTTPPostQuery<Status, Status>(
                endpoint, post,
                delegate ( Status responseStatus ) {
                },
                delegate ( ErrorInfo errorMsg ) {
                } );
        }

        // Update both friends list, friend requests and blocked list
        public IEnumerator UpdateSocialLists () {
            // Runs the three refreshes side by side through ExecuteParallel; unlike UpdateAllData,
            // their order is not fixed.
            yield return new ExecuteParallel(
                this.UpdateFriendsList().AsCommand(),
                this.UpdateFriendRequests().AsCommand(),
                this.UpdateBlockedList().AsCommand()
                );
        }

        // Update both friends list, friend requests and blocked list
        public IEnumerator UpdateAllData () {
            // Runs in sequence, so UpdateFriendRequests computes its cap from the friend count
            // that UpdateFriendsList just refreshed. Every mutating action in this class calls
            // this after a successful post.
            yield return this.UpdateFriendsList()
                                .Then( this.UpdateFriendRequests() )
                                .Then( this.UpdateBlockedList() );
        }

        private IEnumerator acceptOrRejectFriendRequest ( string[] requesterAccountID, bool accept,
                                                           System.Action successCallback = null, System.Action<ErrorInfo> errorCallback = null ) {
            // accept=true posts to friends/requests/accept and false to friends/requests/reject;
            // all buids go in one body.
            string endpoint = "friends/requests/" + ( accept ? "accept" : "reject" );

            yield return this.sendHTTPPostQuery<BUIDsPostData, EmptyResponse>(
                endpoint,
                new BUIDsPostData( requesterAccountID ),
                delegate ( EmptyResponse response ) {
                    if ( successCallback != null ) {
                        successCallback();
                    }
                },
                delegate ( ErrorInfo errorMsg ) {
                    if ( errorCallback != null ) {
                        errorCallback( errorMsg );
                    }
                } );
        }

        // Optional queryParams are count and start_keys.
        private IEnumerator getCurrentFriendsList (
                    System.Action<FriendsResponse> successCallback,
                    System.Action<ErrorInfo> errorCallback = null,
                    IDictionary<string, string> queryParams = null) {
            // Loops until a page has no next_start_keys, collecting all friends. Only then is
            // successCallback called, once, with the last response object carrying the full list.
            bool moreFriends = true;
            IDictionary<string, string> qP = queryParams;
            List<Friendship> friendsList = new List<Friendship>();

            while ( moreFriends ) {
                yield return this.sendHTTPGetQuery<FriendsResponse>(
                    "friends",
                    qP,
                    delegate ( FriendsResponse friendsListResponse ) {
                        this.log(
                            string.Format(
                                "Receiving friends list, [count] = {0}", friendsListResponse.friend_list.Count
                            )
                        );
                        friendsList.AddRange( friendsListResponse.friend_list );
                        moreFriends = friendsListResponse.next_start_keys != null;

                        if ( moreFriends ) {
                            if ( qP != null ) {
                                // The caller's dictionary is cleared and reused, so later pages
                                // send only start_keys; the first page's count of 50 is not sent
                                // again.
                                qP.Clear();
                            } else {
                                qP = new Dictionary<string, string>();
                            }
                            qP.Add( "start_keys", friendsListResponse.next_start_keys );
                        } else {
                            friendsListResponse.friend_list = friendsList;
                            successCallback( friendsListResponse );
                        }
                    },
                    delegate ( ErrorInfo errorResponse ) {
                        errorCallback( errorResponse );
                        // An error stops paging, and successCallback is never called, so pages
                        // already read are discarded.
                        moreFriends = false;
                    });
            }
        }

        private IEnumerator getCurrentFriendStatuses (
                                                System.Action successCallback,
                                                System.Action<StatusListItem> statusListItemCallback,
                                                System.Action<ErrorInfo> errorCallback = null
                                            ) {
            // With no friends, no request is sent and successCallback runs at once.
            if ( this.lastSeenFriends.Count == 0 ) {
                if ( successCallback != null ) {
                    successCallback();
                }

                yield break;
            }

            // Buids are queried in chunks of 50. For example, 120 friends give 120/50 = 2 chunks,
            // plus 1 for the remainder of 20, so 3 posts covering indexes 0-49, 50-99 and 100-119.
            int maxRequestSize = 50;
            int iterations = this.lastSeenFriends.Count / maxRequestSize;
            if ( this.lastSeenFriends.Count % maxRequestSize > 0 ) {
                    iterations++;
            }

            int count = 0;
            int startIdx = 0;
            bool anySuccess = false;
            // The buids are taken from lastSeenFriends in its enumeration order at this moment.
            string[] buidsList = this.lastSeenFriends.Select( friendship => friendship.friend.buid ).ToArray();
            while ( count < iterations ) {
                yield return sendHTTPPostQuery<BUIDsPostData, StatusListItem>(
                            "friends/status/list",
                            new BUIDsPostData( buidsList.Skip( startIdx ).Take( maxRequestSize ).ToArray() ),
                            delegate ( StatusListItem statusListItem ) {
                                // One post may yield several items when the reply is a
                                // response_list, and the item callback runs for each.
                                anySuccess = true;
                                if ( statusListItemCallback != null ) {
                                    statusListItemCallback( statusListItem );
                                }
                            },
                            errorCallback );

                startIdx += maxRequestSize;
                count++;
            }

            // successCallback runs only if at least one item arrived from any chunk.
            if ( anySuccess && successCallback != null ) {
                successCallback();
            }
        }

        // Optional queryParams are count and start_keys.
        private IEnumerator getBlockedUsers ( System.Action<List<Profile>> successCallback,
                                             System.Action<ErrorInfo> errorCallback = null,
                                             IDictionary<string, string> queryParams = null ) {
            // Same paging pattern as getCurrentFriendsList, collecting the blocked profiles of
            // every page.
            bool moreBlockedFriends = true;
            IDictionary<string, string> qP = queryParams;
            List<Profile> blockedFriendsList = new List<Profile>();


            while ( moreBlockedFriends ) {
                yield return CommandUtil.Execute( sendHTTPGetQuery<BlockedListResponse>(
                    "friends/block",
                    qP,
                    delegate ( BlockedListResponse response ) {
                        blockedFriendsList.AddRange( response.blocked );
                        moreBlockedFriends = response.next_start_keys != null;

                        if ( moreBlockedFriends ) {
                            if ( qP != null ) {
                                qP.Clear();
                            } else {
                                qP = new Dictionary<string, string>();
                            }

                            qP.Add( "start_keys", response.next_start_keys );
                        } else if ( successCallback != null ) {
                            // With a null successCallback, the combined list is not delivered
                            // anywhere.
                            response.blocked = blockedFriendsList;
                            successCallback( response.blocked );
                        }
                    },
                    delegate ( ErrorInfo errorResponse ) {
                        errorCallback( errorResponse );
                        moreBlockedFriends = false;
                    } ) );
            }
        }

        // Optional queryParams are count and start_keys.
        private IEnumerator getCurrentFriendRequests (
            System.Action<FriendRequestsResponse> successCallback,
            System.Action<ErrorInfo> errorCallback = null,
            IDictionary<string, string> queryParams = null ) {
            // Starts false, but the do-while loop still guarantees at least one fetch.
            bool getMoreFriendRequests = false;
            var qP = queryParams;
            var incomingFriendReq = new List<FriendRequest>();

            // Pages are fetched with the start_keys written into qP until there is no next page
            // or the remaining quota is used up.
            do {
            yield return sendHTTPGetQuery<FriendRequestsResponse>(
                "friends/requests",
                qP,
                delegate ( FriendRequestsResponse response ) {
                    // Each page is trimmed to the quota that is left. For example, a quota of 30
                    // with pages of 25 takes 25, then 5 from the second page; the quota is then
                    // used up and paging stops even if more pages exist.
                    int maxCapacity = this.remainingViewableFriendRequests - incomingFriendReq.Count;
                    maxCapacity = Mathf.Min( maxCapacity, response.requests_list.Count );

                    incomingFriendReq.AddRange( response.requests_list.GetRange( 0, maxCapacity ) );
                    maxCapacity = this.remainingViewableFriendRequests - incomingFriendReq.Count;

                    getMoreFriendRequests = response.next_start_keys != null && maxCapacity > 0;
                    if ( getMoreFriendRequests ) {
                        if ( qP != null ) {
                            qP.Clear();
                        } else {
                            qP = new Dictionary<string, string>();
                        }

                        qP.Add( "start_keys", response.next_start_keys );
                    } else if ( successCallback != null ) {
                        // The field is reduced by what was collected, but never below 0; in the
                        // example it goes from 30 to 0 until the next cap is computed.
                        this.remainingViewableFriendRequests = Mathf.Max ( this.remainingViewableFriendRequests - incomingFriendReq.Count, 0 );
                        response.requests_list = incomingFriendReq;
                        successCallback( response );
                    }
                },
                delegate ( ErrorInfo errorResponse ) {
                    errorCallback( errorResponse );
                    // An error ends the loop and skips successCallback.
                    getMoreFriendRequests = false;
                } );
            } while ( getMoreFriendRequests );
        }

        // Optional queryParams are count and start_keys.
        private IEnumerator getSentFriendRequests (
            System.Action<SentFriendRequestsResponse> successCallback,
            System.Action<ErrorInfo> errorCallback = null,
            IDictionary<string, string> queryParams = null ) {
            // A single request: queryParams pass through unchanged and no paging is done.
            yield return sendHTTPGetQuery<SentFriendRequestsResponse> (
                "friends/requests/sent",
                queryParams,
                successCallback,
                errorCallback );
        }

        /// <summary>
        /// Looks users up by search_term. The result list goes to responseCallback and errors go to
        /// errorCallback; both are optional.
        /// </summary>
        public IEnumerator PerformUserSearch ( string searchTerm, System.Action<List<Profile>> responseCallback, System.Action<ErrorInfo> errorCallback = null ) {
            string endpoint = "friends/search";
            var queryParams = new Dictionary<string, string> { { "search_term", searchTerm } };

            yield return CommandUtil.Execute( this.sendHTTPGetQuery<FriendsSearchResponse>(
                endpoint, queryParams,
                response => {
                    if( responseCallback != null ) {
                        responseCallback( response.result );
                    } }, delegate ( ErrorInfo errorMsg ) {
                    if( errorCallback != null ) {
                        errorCallback( errorMsg );
                    } }
                ) );
        }

        private IEnumerator sendHTTPGetQuery<T>(string endpoint, IDictionary<string, string> queryParams, System.Action<T> responseCallback, System.Action<ErrorInfo> errorCallback = null ) {
            // Copies the dictionary into an array because buildEndpointUrl takes its parameters as
            // a params array; a null dictionary means no query string.
            KeyValuePair<string, string>[] queryParamsAry = null;
            if ( queryParams != null ) {
                queryParamsAry = new KeyValuePair<string, string>[queryParams.Count];
                int i = 0;
                foreach ( var entry in queryParams ) {
                    queryParamsAry[i] = entry;
                    i++;
                }
            }
            string url = this.buildEndpointUrl( endpoint, queryParamsAry );

            // Headers from getQueryHeaders carry the session id, the fingerprint and the client
            // identity.
            var getQueryWWW = new HttpGetRequest( url, getQueryHeaders() );
            yield return CommandUtil.Execute( getQueryWWW );

            ErrorInfo? error = null;
            if ( getQueryWWW.Status().Succeeded ) {
                string responseString = getQueryWWW.Response;

                // The concrete serialized type comes from TALDENOResponsesUtil, and the as-cast
                // yields null when the parsed object is not a StandardResponse<T>.
                StandardResponse<T> response = JsonUtility.FromJson( responseString, TALDENOResponsesUtil.GetSerializedStandardResponseType( typeof( T ) ) ) as StandardResponse<T>;

                if ( response != null ) {
                    // Only the inner response field reaches the callback.
                    responseCallback( response.response );
                    yield break;
                }
                error = new ErrorInfo {
                    Code = TALDENO_FRIENDS_API_PARSING_ERROR,
                    Exception = new System.Exception( "Could not parse response: " + responseString + " into a standard response." )
                };
            }

            else {
                // A server failure's code is the prefix plus the HTTP status, so 500 gives
                // 4200500, with the request's exception attached.
                error = new ErrorInfo {
                    Code = TALDENO_FRIENDS_API_SERVER_ERROR_PREFIX + getQueryWWW.Status().Code,
                    Exception = getQueryWWW.Status().Exception
                };
            }

            // errorCallback is optional; without it, failures pass silently.
            if ( error.HasValue && errorCallback != null ) {
                errorCallback( error.Value );
            }
        }

        private IEnumerator sendHTTPPostQuery<TPostData, TResponse>(
                string endpoint,
                TPostData postData,
                System.Action<TResponse> responseCallback,
                System.Action<ErrorInfo> errorCallback = null ) {
            // The post body is serialized with JsonUtility without pretty printing.
            string postDataJSON = JsonUtility.ToJson( postData, false );

            var postQuery = new HttpPostRequest( buildEndpointUrl( endpoint ), postDataJSON, getQueryHeaders() );
            yield return CommandUtil.Execute( postQuery );

            ErrorInfo? error = null;
            if ( postQuery.Status().Succeeded ) {
                // Check to see if the response is for multiple recipients, most notably used
                // for the case of accepting multiple friend requests one after another.
                if ( postQuery.Response.Contains( "response_list" ) ) {
                    // The multi-response type also comes from TALDENOResponsesUtil, chosen from
                    // the response type.
                    var completeResponse = JsonUtility.FromJson( postQuery.Response, TALDENOResponsesUtil.GetSerializedMultipleResponseType( typeof( TResponse ) ) );
                    var batchResponses = completeResponse as IMultiResponses<TResponse>;

                    if ( batchResponses != null ) {
                        // Each item of a multi-response is passed to responseCallback separately,
                        // so one post can call it several times, as getCurrentFriendStatuses
                        // relies on.
                        foreach ( var response in batchResponses.Responses ) {
                            responseCallback( response );
                        }

                        yield break;
                    }
                }

                // Otherwise this is an standard response.
                else {
                    var response = JsonUtility.FromJson( postQuery.Response, TALDENOResponsesUtil.GetSerializedStandardResponseType( typeof( TResponse ) ) ) as StandardResponse<TResponse>;

                    responseCallback( response.response );
                    yield break;
                }

                // Reached only when a response_list body cannot be cast to
                // IMultiResponses<TResponse>.
                error = new ErrorInfo {
                    Code = TALDENO_FRIENDS_API_PARSING_ERROR,
                    Exception = new System.Exception( "Unknown post query response could not be parsed: " + postQuery.Response )
                };
            }

            else {
                // Same code scheme as sendHTTPGetQuery: the prefix plus the HTTP status.
                error = new ErrorInfo {
                    Code = TALDENO_FRIENDS_API_SERVER_ERROR_PREFIX + postQuery.Status().Code,
                    Exception = postQuery.Status().Exception
                };
            }

            if ( error.HasValue && errorCallback != null ) {
                errorCallback( error.Value );
            }
        }

        /// <summary>
        /// Searches the request snapshot one entry at a time by requester buid; returns null when
        /// none matches.
        /// </summary>
        private FriendRequest getPendingFriendRequestByAccountID ( string friendRequesterAccountID ) {
            foreach ( var request in this.lastSeenFriendRequests ) {
                if ( request.requester.buid == friendRequesterAccountID ) {
                    return request;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null instead of throwing when the buid is not indexed.
        /// </summary>
        private Friendship getFriendshipByBuid ( string buid ) {
            if ( !this.friendshipsByBuid.ContainsKey( buid ) ) {
                return null;
            }

            return this.friendshipsByBuid[buid];
        }

        /// <summary>
        /// Returns a friend's entry for this product unchanged. Otherwise it builds a status from
        /// the item's overall PresenceStatus, tagged with the product id of the last entry seen
        /// (null if the list is empty) and no presence id.
        /// </summary>
        private Status getReportedStatusFromStatusListItem ( StatusListItem statusListItem ) {
            string alternativePlatform = null;
            foreach ( var status in statusListItem.status_info_list ) {
                if ( status.product_id.Equals( CRDL_TALDENO_PRODUCT_ID ) ) {
                    return status;
                    }

                alternativePlatform = status.product_id;
            }

            return new Status {
                status = EnumUtil.GetName( statusListItem.PresenceStatus ),
                product_id = alternativePlatform,
                presence_id = null
            };
        }

        private void updateFriendRequests ( List<FriendRequest> newFriendRequests ) {
            // New requests are fetched minus snapshot, and removed requests are snapshot minus
            // fetched.
            HashSet<FriendRequest> newReqs = new HashSet<FriendRequest>( newFriendRequests );
            newReqs.ExceptWith( this.lastSeenFriendRequests );

            HashSet<FriendRequest> removedReqs = new HashSet<FriendRequest>( this.lastSeenFriendRequests );
            removedReqs.ExceptWith( newFriendRequests );

            // Removal events are raised before received events, and the snapshot is refilled in
            // place only after both.
            if ( this.OnRemovedIncomingFriendRequest != null ) {
                foreach ( var r in removedReqs ) {
                    this.OnRemovedIncomingFriendRequest( r );
                }
            }

            if ( this.OnReceivedFriendRequest != null ) {
                foreach ( var r in newReqs ) {
                    this.OnReceivedFriendRequest( r );
                }
            }

            this.lastSeenFriendRequests.Clear();
            this.lastSeenFriendRequests.UnionWith( newFriendRequests );
        }

        /// <summary>
        /// Finds the first request from this buid and removes it, raising the removal event only
        /// when something was actually removed.
        /// </summary>
        private void removeFriendRequest ( string requestToRemoveID ) {
            FriendRequest requestToRemove = null;
            foreach ( var request in this.lastSeenFriendRequests ) {
                if ( request.requester.buid == requestToRemoveID ) {
                    requestToRemove = request;
                    break;
                }
            }

            if ( this.lastSeenFriendRequests.Remove( requestToRemove ) ) {
                if ( OnRemovedIncomingFriendRequest != null ) {
                    OnRemovedIncomingFriendRequest( requestToRemove );
                }
            }
        }

        /// <summary>
        /// Adds a slash to baseURL when it is missing, then the endpoint, so a base ending in api
        /// gives api/friends; WWWUtil then appends the query parameters.
        /// </summary>
        private string buildEndpointUrl ( string endpoint, params KeyValuePair<string,string>[] getQueryParams ) {
            string endpointUrl = baseURL;
            if ( !endpointUrl.EndsWith( "/" ) ) {
                endpointUrl += "/";
            }
            endpointUrl += endpoint;

            return WWWUtil.BuildGetQueryURL( endpointUrl, getQueryParams );
        }

        /*********************************************************
                                Logger
         *********************************************************/
        [System.Diagnostics.Conditional( "INTERNAL" )]
        private void log( string msg ) {
            // Calls to log are removed at compile time unless INTERNAL is defined, and even then
            // they print only when Prefs.DebugSocial is set.
            if ( Prefs.DebugSocial )
                Debug.Log( msg );
        }

        /// <summary>
        /// Conditional on INTERNAL, so calls disappear from other builds; it only forwards the text
        /// to OnLoggingEvent.
        /// </summary>
        [System.Diagnostics.Conditional( "INTERNAL" )]
        private void innerLog ( string logStr ) {
            if ( OnLoggingEvent != null ) {
                OnLoggingEvent( logStr );
            }
        }

        /// <summary>
        /// Also conditional on INTERNAL; writes to the Unity console and raises the warning event.
        /// </summary>
        [System.Diagnostics.Conditional( "INTERNAL" )]
        private void innerLogWarning ( string logStr ) {
            UnityEngine.Debug.LogWarning( logStr );
            if ( OnLoggingWarningEvent != null ) {
                OnLoggingWarningEvent( logStr );
            }
        }

        /// <summary>
        /// Not conditional: it always writes to the Unity console and raises OnLoggingErrorEvent.
        /// </summary>
        private void innerLogError ( string errorLogStr ) {
            UnityEngine.Debug.LogError( errorLogStr );
            if ( OnLoggingErrorEvent != null ) {
                OnLoggingErrorEvent( errorLogStr );
            }
        }

        /// <summary>
        /// Built fresh for every request. The agent header joins a product tag, the platform code
        /// and a client version with semicolons; for platforms not listed in
        /// getCurrentTALDENOPlatformCode, its null result leaves an empty middle segment.
        /// </summary>
        private Dictionary<string, string> getQueryHeaders () {
            return new Dictionary<string, string> {
                { "x-friends-session-id", friendsSessionID },
                { "x-src-fp", deviceFingerprint },
                { "x-platform", "BNET" },
                { "x-bnet-agent", "TESL;" + getCurrentTALDENOPlatformCode () + ";1.66.1.3311" }
            };
        }

        /// <summary>
        /// Maps the Unity runtime platform to a short code; editors and any platform not listed
        /// give null.
        /// </summary>
        private static string getCurrentTALDENOPlatformCode () {
            switch (Application.platform) {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.LinuxPlayer:
                return "Linux";
            case RuntimePlatform.WindowsPlayer:
                return "Win";
            case RuntimePlatform.OSXPlayer:
                return "OSX";
            default:
                return null;
            }
        }

        /// <summary>
        /// Treats any term containing @ as an email address, with no further format check.
        /// </summary>
        private static bool isStringAnEmailAddress( string str ) {
            return str.Contains( "@" );
        }
    }
}
