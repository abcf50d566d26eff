/*
 * Tracks, for each tournament, whether the server says leaderboard rewards can be claimed.
 * GetStateRequest returns a read-only view of a cached request and sends one query for each new ID
 * while the session is initialized. The server's CanClaimLeaderboardRewardsForTournament reply
 * fills in the result. A disconnect invalidates every cached request and empties the cache, so the
 * next call for an ID sends a fresh query.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.asynctournament.messages;
using solnerex.core.session;
using solnerex.core.tournament;
using solnerex.core.wargServer;

using System;
using System.Collections.Generic;

using UnityEngine;

namespace cardinal.src.gauntlet {
	public class LeaderboardRewardStateProvider : MonoBehaviour {
		public enum RequestStates {
			Requesting,
			Invalid,
			Ready
		}

		public enum Statuses {
			No,
			Later,
			Yes
		}

		public interface IRequest {
			TournamentID ID { get; }
			RequestStates State { get; }
			Result Result { get; }
		}

		/// <summary>
		/// Read-only view that forwards every read to the request it wraps, so holders see that
		/// request's later state changes.
		/// </summary>
		public class Request : IRequest {
			private readonly IRequest source;

			public Request(IRequest source) {
				this.source = source;
			}

			public TournamentID ID {
				get { return source.ID; }
			}

			public Result Result {
				get { return source.Result; }
			}

			public RequestStates State {
				get { return source.State; }
			}
		}

		private class MutableRequest : IRequest {
			public readonly TournamentID ID;
			public readonly Request AsReadOnly;

			private Result result;

			public MutableRequest(TournamentID id) {
				ID = id;
				AsReadOnly = new Request(this);
			}

			/// <summary>
			/// Starts as Requesting, the enum's zero value, until Set or Invalidate changes it.
			/// </summary>
			public RequestStates State { get; private set; }

			private void assertReady() {
				if(State != RequestStates.Ready) {
					throw new InvalidOperationException("Request not ready.");
				}
			}

			public Result Result {
				get {
					assertReady();

					return result;
				}
			}

			TournamentID IRequest.ID {
				get { return ID; }
			}

			/// <summary>
			/// A result can be set only once and only from Requesting, so an invalidated request
			/// never becomes Ready.
			/// </summary>
			public void Set(Result result) {
				if(State != RequestStates.Requesting) {
					throw new InvalidOperationException("Request already set.");
				}

				this.result = result;
				this.State = RequestStates.Ready;
			}

			public void Invalidate() {
				this.State = RequestStates.Invalid;
			}
		}

		private SessionProvider sessionProvider;
		private readonly Dictionary<TournamentID, MutableRequest> requests = new Dictionary<TournamentID, MutableRequest>();

		public struct Result {
			public TournamentID ID;
			public Statuses Status;
			public WargTime? RetryAfter;
			public int? Rank;
		}

		private void Start() {
			Finder.FindOrThrow(out sessionProvider);

			sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
			sessionProvider.AddListener<CanClaimLeaderboardRewardsForTournament>(handle);
		}

		private void handle(SessionProvider.Disconnected evt) {
			foreach(var request in requests) {
				request.Value.Invalidate();
			}

			requests.Clear();
		}

		private void handle(CanClaimLeaderboardRewardsForTournament message) {
			var result = new Result();

			result.ID = message.TournamentID;
			result.Rank = message.Rank;

			if(!message.HasParticipated) {
				result.Status = Statuses.No;
				result.RetryAfter = null;
			} else if(message.ClaimAvailable) {
				result.Status = Statuses.Yes;
				result.RetryAfter = null;
			} else if(message.AvailableIn > 0) {
				result.Status = Statuses.Later;
				result.RetryAfter = sessionProvider.Session.ServerTimeNow() + TimeSpan.FromMilliseconds(message.AvailableIn);
			} else {
				result.Status = Statuses.No;
				result.RetryAfter = null;
			}

			MutableRequest request;

			// A reply for an ID with no cached request creates one that is already Ready. Replies
			// for Ready or Invalid requests are ignored.
			if(!requests.TryGetValue(result.ID, out request)) {
				request = new MutableRequest(result.ID);

				requests.Add(request.ID, request);
				request.Set(result);
			} else if(request.State == RequestStates.Requesting) {
				request.Set(result);
			}
		}

		public Request GetStateRequest(TournamentID id) {
			MutableRequest request;

			if(!requests.TryGetValue(id, out request)) {
				request = new MutableRequest(id);

				if(sessionProvider.Initialized) {
					requests.Add(id, request);
					sessionProvider.Write(new GetCanClaimLeaderboardRewardsForTournament(id));
				} else {
					// Without an initialized session the request is invalidated and not cached, so
					// a later call for the same ID tries again.
					request.Invalidate();
				}
			}

			return request.AsReadOnly;
		}
	}
}
