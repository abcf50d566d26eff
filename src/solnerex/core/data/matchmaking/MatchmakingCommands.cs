/*
 * Builds matchmaking requests for playing a specific opponent: two are typed network messages
 * serialized through JSON attributes, while reject and cancel are built as plain name/value
 * dictionaries. A match request with a specific client starts without a path; once Path is set,
 * GetCancelMessage builds the cancel envelope for that path, and before then it throws.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core.deck;
using solnerex.core.account;
using core.data.JSON;
using solnerex.core.matchmaking;

namespace solnerex.core.data.matchmaking
{
	public static class MatchmakingCommands
	{
		public class AcceptMatchWithSpecificClient : NetworkMessageEvent, IWargRequest, IRequest
		{ 
			public AcceptMatchWithSpecificClient(string path, AccountID opponentID, SerializableDeck deck)
			{
				this.Path = path;
				this.OpponentID = opponentID;
				this.Deck = deck;
			}

			[JsonName("path")]
			public string Path;

			[JsonName("opponentID")]
			public AccountID OpponentID;

			[JsonName("deck")]
			public SerializableDeck Deck;
		}

		public static object RejectMatchWithSpecificClient(string path, AccountID opponentID)
		{
			// Envelope shape: name holds the command name and value holds its fields; the opponent
			// ID is sent in its string form.
			var envelope = new Dictionary<string, object> {
				{ "name", "RejectMatchWithSpecificClient" }, 
				{ "value", 
					new Dictionary<string, object> { 
						{ "path", path },
						{ "opponentID", opponentID.ToString() },
					}
				},
			};

			return envelope;
		}

		public class RequestMatchWithSpecificClient : NetworkMessageEvent, ICancellableWargRequest
		{
			public RequestMatchWithSpecificClient(AccountID opponentID, SerializableDeck deck, Dictionary<string, string> matchOptions)
			{
				this.OpponentID = opponentID;
				this.Deck = deck;
				this.MatchOptions = matchOptions;
			}

			[JsonName("opponentID")]
			public AccountID OpponentID;

			[JsonName("deck")]
			public SerializableDeck Deck;

			[JsonName("matchOptions")]
			public Dictionary<string, string> MatchOptions;

			/// <summary>
			/// Path is not taken by the constructor and must be set later, or GetCancelMessage
			/// throws.
			/// </summary>
			public string Path { get; set; }

			public object GetCancelMessage() {
				if (string.IsNullOrEmpty(Path)) {
					throw new InvalidOperationException("Cannot cancel match request before path is set");
				}
				return CancelMatchRequestWithSpecificClient(Path);
			}
		}

		public static object CancelMatchRequestWithSpecificClient(string path)
		{
			var envelope = new Dictionary<string, object> {
				{ "name", "CancelMatchRequestWithSpecificClient" }, 
				{ "value", 
					new Dictionary<string, object> { 
						{ "path", path },
					}
				},
			};
			return envelope;
		}
	}
}
