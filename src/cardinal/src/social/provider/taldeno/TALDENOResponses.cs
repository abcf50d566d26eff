/*
 * Defines the serializable shapes of social service replies. A StandardResponse wraps one payload
 * together with a code and a message. A MultipleResponses wraps a list of those wrappers and has
 * its own code. TALDENOResponsesUtil maps each payload type to a closed, non-generic subclass of
 * each wrapper; the two tables are built once in its static constructor, so a payload type alone
 * yields a concrete type to deserialize into. The payload classes follow, with profiles equal by
 * buid and friendships and requests equal by the profile they hold.
 */
using solnerex.core.util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cardinal.src.social.provider.taldeno
{
	/*
	 * Single Responses
	 */
	public class StandardResponse<T>
	{

		public int code;
		/// <summary>
		/// This is the payload; it stays at the default for T when a reply carries none.
		/// </summary>
		public T response;
		public string message;


		public StandardResponse() {}

		public override string ToString ()
		{
			return string.Format ("[StandardResponse: code={0}, response={1}, message={2}]", code, response, message);
		}
	}

	/*
	 * Multiple Responses
	 */
	public class MultipleResponses<T,TStandardResponse> : IMultiResponses<T> 
		where TStandardResponse : StandardResponse<T>
	{
		
		public int code;
		public List<TStandardResponse> response_list;



		public IEnumerable<T> Responses{
			// Select is deferred, so each enumeration rereads response_list and each wrapper's
			// current response. response_list must be non-null when this getter is read.
			get{ return response_list.Select((arg) => arg.response); }
		}

		public override string ToString ()
		{
			// This also reads response_list.Count, so it needs a non-null list.
			return string.Format ("[MultipleResponses: code={0}, response_list={1}, response_list.Count={2}]",
					code, response_list, response_list.Count);
		}
	}

	public static class TALDENOResponsesUtil
	{

		/// <summary>
		/// Both tables are keyed by payload type. Each value is the closed wrapper type for that
		/// payload.
		/// </summary>
		private static Dictionary<Type,Type> standardResponseTypes;
		private static Dictionary<Type,Type> multipleResponseTypes;


		public static Type GetSerializedStandardResponseType(Type responseType)
		{
			// A type missing from the table makes the dictionary indexer throw
			// KeyNotFoundException. For example, typeof(Status) returns
			// typeof(StandardResponse_Status).
			return standardResponseTypes[responseType];
		}

		public static Type GetSerializedMultipleResponseType(Type responseType)
		{
			// This works like the standard lookup; for example, typeof(Status) returns
			// typeof(MultipleResponses_Status). An unmapped type throws KeyNotFoundException.
			return multipleResponseTypes[responseType];
		}

		/// <summary>
		/// Runs once, before the class is first used. Both tables hold the same twelve payload
		/// keys, so a new payload type needs an entry in each table plus its two subclasses.
		/// </summary>
		static TALDENOResponsesUtil()
		{
			standardResponseTypes = new Dictionary<Type, Type> ()
			{
				{ typeof(EmptyResponse), typeof(StandardResponse_Empty) },
				{ typeof(FriendsResponse), typeof(StandardResponse_Friends) },
				{ typeof(BlockedListResponse), typeof(StandardResponse_BlockedList) },
				{ typeof(FriendRequestsResponse), typeof(StandardResponse_FriendRequests) },
				{ typeof(FriendsSearchResponse), typeof(StandardResponse_FriendsSearchResponse) },
				{ typeof(SentFriendRequestsResponse), typeof(StandardResponse_SentFriendRequestsResponse) },
				{ typeof(StatusListItem), typeof(StandardResponse_StatusListItem) },
				{ typeof(Status), typeof(StandardResponse_Status) },
				{ typeof(Profile), typeof(StandardResponse_Profile) },
				{ typeof(Friendship), typeof(StandardResponse_Friendship) },
				{ typeof(FriendRequest), typeof(StandardResponse_FriendRequest) },
				{ typeof(SentFriendRequest), typeof(StandardResponse_SentFriendRequest) },
			};

			multipleResponseTypes = new Dictionary<Type, Type> ()
			{
				{ typeof(EmptyResponse), typeof(MultipleResponses_Empty) },
				{ typeof(FriendsResponse), typeof(MultipleResponses_Friends) },
				{ typeof(BlockedListResponse), typeof(MultipleResponses_BlockedList) },
				{ typeof(FriendRequestsResponse), typeof(MultipleResponses_FriendRequests) },
				{ typeof(FriendsSearchResponse), typeof(MultipleResponses_FriendsSearchResponse) },
				{ typeof(SentFriendRequestsResponse), typeof(MultipleResponses_SentFriendRequestsResponse) },
				{ typeof(StatusListItem), typeof(MultipleResponses_StatusListItem) },
				{ typeof(Status), typeof(MultipleResponses_Status) },
				{ typeof(Profile), typeof(MultipleResponses_Profile) },
				{ typeof(Friendship), typeof(MultipleResponses_Friendship) },
				{ typeof(FriendRequest), typeof(MultipleResponses_FriendRequest) },
				{ typeof(SentFriendRequest), typeof(MultipleResponses_SentFriendRequest) },
			};
		}

		#region StandardResponse

		/// <summary>
		/// Each of these classes adds no members; it only fixes T, giving a non-generic type for
		/// the tables above.
		/// </summary>
		[Serializable]
		public class StandardResponse_Empty:StandardResponse<EmptyResponse>
		{}

		[Serializable]
		public class StandardResponse_Friends:StandardResponse<FriendsResponse>
		{}

		[Serializable]
		public class StandardResponse_BlockedList:StandardResponse<BlockedListResponse>
		{}

		[Serializable]
		public class StandardResponse_FriendRequests:StandardResponse<FriendRequestsResponse>
		{}

		[Serializable]
		public class StandardResponse_FriendsSearchResponse:StandardResponse<FriendsSearchResponse>
		{}

		[Serializable]
		public class StandardResponse_SentFriendRequestsResponse:StandardResponse<SentFriendRequestsResponse>
		{}

		[Serializable]
		public class StandardResponse_StatusListItem:StandardResponse<StatusListItem>
		{}

		[Serializable]
		public class StandardResponse_Status:StandardResponse<Status>
		{}

		[Serializable]
		public class StandardResponse_Profile:StandardResponse<Profile>
		{}

		[Serializable]
		public class StandardResponse_Friendship:StandardResponse<Friendship>
		{}

		[Serializable]
		public class StandardResponse_FriendRequest:StandardResponse<FriendRequest>
		{}

		[Serializable]
		public class StandardResponse_SentFriendRequest:StandardResponse<SentFriendRequest>
		{}

		#endregion

		#region MultipleResponses

		/// <summary>
		/// Each class fixes both the payload and the matching standard wrapper. The constraint
		/// requires that wrapper to derive from StandardResponse of the same payload.
		/// </summary>
		[Serializable]
		public class MultipleResponses_Empty:MultipleResponses<EmptyResponse,StandardResponse_Empty>
		{}

		[Serializable]
		public class MultipleResponses_Friends:MultipleResponses<FriendsResponse,StandardResponse_Friends>
		{}

		[Serializable]
		public class MultipleResponses_BlockedList:MultipleResponses<BlockedListResponse,StandardResponse_BlockedList>
		{}

		[Serializable]
		public class MultipleResponses_FriendRequests:MultipleResponses<FriendRequestsResponse,StandardResponse_FriendRequests>
		{}

		[Serializable]
		public class MultipleResponses_FriendsSearchResponse:MultipleResponses<FriendsSearchResponse,StandardResponse_FriendsSearchResponse>
		{}

		[Serializable]
		public class MultipleResponses_SentFriendRequestsResponse:MultipleResponses<SentFriendRequestsResponse,StandardResponse_SentFriendRequestsResponse>
		{}

		[Serializable]
		public class MultipleResponses_StatusListItem:MultipleResponses<StatusListItem,StandardResponse_StatusListItem>
		{}

		[Serializable]
		public class MultipleResponses_Status:MultipleResponses<Status,StandardResponse_Status>
		{}

		[Serializable]
		public class MultipleResponses_Profile:MultipleResponses<Profile,StandardResponse_Profile>
		{}

		[Serializable]
		public class MultipleResponses_Friendship:MultipleResponses<Friendship,StandardResponse_Friendship>
		{}

		[Serializable]
		public class MultipleResponses_FriendRequest:MultipleResponses<FriendRequest,StandardResponse_FriendRequest>
		{}

		[Serializable]
		public class MultipleResponses_SentFriendRequest:MultipleResponses<SentFriendRequest,StandardResponse_SentFriendRequest>
		{}

		#endregion
	}

	[Serializable]
	public class EmptyResponse
	{}

	[Serializable]
	public class FriendsResponse
	{
		public List<Friendship> friend_list;
		public string next_start_keys;


		public override string ToString ()
		{
			return string.Format ("[FriendsResponse: friend_list={0}, next_start_keys={1}]", friend_list, next_start_keys);
		}
	}


	[Serializable]
	public class BlockedListResponse
	{
		
		public List<Profile> blocked;
		public string next_start_keys;


		public override string ToString ()
		{
			return string.Format ("[{0}: blocked={1}, next_start_keys={2}]", GetType().Name, blocked, next_start_keys);
		}
	}
	

	[Serializable]
	public class FriendRequestsResponse
	{
		public List<FriendRequest> requests_list;
		public string next_start_keys;


		public override string ToString ()
		{
			return string.Format ("[{0}: requests_list={1}, next_start_keys={2}]", GetType().Name, requests_list, next_start_keys);
		}
	}


	[Serializable]
	public class FriendsSearchResponse
	{
		public List<Profile> result;
		public string next_start_keys;


		public override string ToString ()
		{
			return string.Format ("[{0}: result={1}, next_start_keys={2}]", GetType().Name, result, next_start_keys);
		}
	}

	[Serializable]
	public class SentFriendRequestsResponse
	{
		public List<SentFriendRequest> requests_list;
		public string next_start_keys;


		public override string ToString ()
		{
			return string.Format ("[{0}: requests_list={1}, next_start_keys={2}]", GetType().Name, requests_list, next_start_keys);
		}
	}

	[Serializable]
	public class Friendship
	{
		public string friends_since;
		public string[] firstparty_friendships;
		public bool bnet_friendship;
		public Profile friend;


		/// <summary>
		/// Equality depends on friend alone. obj is cast directly, so any other type throws
		/// InvalidCastException, and this instance's friend must be non-null.
		/// </summary>
		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			Friendship other = (Friendship)obj;
			
			// This delegates to Profile.Equals, so two friendships with friends of the same buid
			// are equal even if their other fields differ.
			return this.friend.Equals (other.friend);
		}

		public override int GetHashCode ()
		{
			// The hash matches Equals by hashing only friend; a null friend hashes to 0.
			return this.friend == null ? 0 : this.friend.GetHashCode ();
		}
	}

	[Serializable]
	public class Profile
	{
		public string buid;
		public string username;
		public string avatar;
		public string country;
		public string authentications;


		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			Profile other = (Profile)obj;			

			// buid is compared with string Equals, which is ordinal. This instance's buid must be
			// non-null.
			return this.buid.Equals(other.buid);
		}

		public override int GetHashCode ()
		{
			// A null buid hashes to 0, matching the buid-only equality.
			return this.buid == null ? 0 : this.buid.GetHashCode ();
		}
	}

	[Serializable]
	public class SentFriendRequest
	{
		public Profile receiver;
		public string request_date;


		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			SentFriendRequest other = (SentFriendRequest)obj;
			
			// A sent request is identified by its receiver alone, so two sends to the same buid
			// compare equal whatever their dates.
			return this.receiver.Equals (other.receiver);
		}

		public override int GetHashCode ()
		{
			return this.receiver == null ? 0 : this.receiver.GetHashCode ();
		}
	}

	[Serializable]
	public class FriendRequest
	{
		public Profile requester;
		public string request_date;


		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			FriendRequest other = (FriendRequest)obj;
			
			// A received request is identified by its requester alone; request_date is ignored.
			return this.requester.Equals (other.requester);
		}

		public override int GetHashCode ()
		{
			return this.requester == null ? 0 : this.requester.GetHashCode ();
		}
	}

	[Serializable]
	public class Status
	{
		public string status;
		public string presence_id;
		public string product_id;


		/// <summary>
		/// The status string is parsed again on every read; the parsed value is not cached.
		/// </summary>
		public UserPresenceStatus PresenceStatus{ get { return EnumUtil.Parse<UserPresenceStatus> (status); } }


		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			Status other = (Status)obj;
			
			// This compares the parsed presence, not the raw status string, and compares both ids
			// with string ==, so two null ids are equal.
			return this.PresenceStatus == other.PresenceStatus &&
				this.presence_id == other.presence_id &&
				this.product_id == other.product_id;
		}

		public override int GetHashCode ()
		{
			// The hash XORs the hashes of the same three parts that Equals compares, with 0 for a
			// null id, so equal objects hash alike.
			return this.PresenceStatus.GetHashCode() ^ (this.presence_id == null ? 0 : this.presence_id.GetHashCode()) ^ (this.product_id == null ? 0 : this.product_id.GetHashCode());
		}

		public override string ToString ()
		{
			// This prints the parsed PresenceStatus, not the raw status string.
			return string.Format ("[Status: status={0}, presence_id={1}, product_id={2}]", PresenceStatus, presence_id, product_id);
		}
	}

	[Serializable]
	public class StatusListItem
	{
		public string status;
		public string buid;
		public Status[] status_info_list;


		public UserPresenceStatus PresenceStatus{ get { return EnumUtil.Parse<UserPresenceStatus> (status); } }


		public override string ToString ()
		{
			// A null status_info_list is printed as "n/a" instead of a length.
			return string.Format ("[StatusListItem: status={0}, buid={1}, status_info_list.Length={2}]", 
				PresenceStatus, buid, status_info_list == null ? "n/a" : status_info_list.Length.ToString());
		}
	}

}
