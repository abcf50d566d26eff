// The game server stand-in's matchmaking: a queue request (RequestQueueMatch, by its queue name) or
// a draft game request (HydraPlayDraftGame, all in one queue) is answered with MatchQueueEntered and
// waits until a second connection asks in the same queue; then both get MatchFound with one new
// game id and both accounts. A queue is waited in by its account, past a new sign-in, and its match
// found goes to the account's current connection: GetQueuesAccountIsIn is answered with the
// QueueList of the queues the account waits in (by name, with the options asked). CancelMatchRequest
// takes the connection's account out of its queue; LeaveSpecificQueue out of the queue it names,
// answered with SpecificQueueLeft of that name. A waiting connection that has closed is dropped when
// it would be paired. No game is run here.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Versus
	{
		private sealed class Waiting
		{
			public Action<JsonObject> Push;
			public Account Account;
			public JsonObject Options;
		}

		private static readonly object gate = new object();
		private static readonly Dictionary<string, Waiting> waiting = new Dictionary<string, Waiting>();

		/// <summary>Adds the replies for a match request, its cancel, a queue left or the queues listed; false for any other message.</summary>
		public static bool Answer(Account account, Action<JsonObject> push, string name, JsonObject fields, List<JsonObject> replies)
		{
			string queue;
			var options = new JsonObject();
			if (name == "RequestQueueMatch")
			{
				queue = "queue:" + Answers.Text(fields["queueName"]);
				var asked = fields["options"] as JsonObject;
				if (asked != null) foreach (var option in asked) options[option.Key] = option.Value?.ToString();
			}
			else if (name == "HydraPlayDraftGame")
			{
				queue = "draft";
				options["adventureModeNodeNum"] = fields["nodeID"]?.ToString();
			}
			else if (name == "CancelMatchRequest")
			{
				lock (gate) leave(account, push);
				replies.Add(Answers.Envelope("MatchQueueLeft", new JsonObject()));
				return true;
			}
			else if (name == "LeaveSpecificQueue")
			{
				queue = "queue:" + Answers.Text(fields["queueName"]);
				Waiting kept;
				lock (gate)
					if (waiting.TryGetValue(queue, out kept) && waits(kept, account, push)) waiting.Remove(queue);
				replies.Add(Answers.Envelope("SpecificQueueLeft", new JsonObject { ["queueName"] = fields["queueName"]?.DeepClone() }));
				return true;
			}
			else if (name == "GetQueuesAccountIsIn")
			{
				var queues = new JsonArray();
				lock (gate)
					foreach (var entry in waiting)
						if (account != null && entry.Value.Account == account && entry.Key.StartsWith("queue:"))
							queues.Add(new JsonObject { ["name"] = entry.Key.Substring("queue:".Length), ["options"] = entry.Value.Options.DeepClone() });
				replies.Add(Answers.Envelope("QueueList", new JsonObject { ["queues"] = queues }));
				return true;
			}
			else return false;

			replies.Add(Answers.Envelope("MatchQueueEntered", new JsonObject { ["estimatedWait"] = 0 }));
			lock (gate)
			{
				leave(account, push);
				Waiting other;
				if (waiting.TryGetValue(queue, out other))
				{
					waiting.Remove(queue);
					var players = new JsonArray();
					foreach (var player in new[] { other.Account, account })
						if (player != null) players.Add(player.AccountID.ToString());
					var gameID = Guid.NewGuid().ToString();
					// The first to queue may have gone since; then this one waits in its place.
					try
					{
						(other.Account?.Deliver ?? other.Push)(Answers.Envelope("MatchFound", new JsonObject { ["gameID"] = gameID, ["players"] = players.DeepClone(), ["gameOptions"] = other.Options }));
						replies.Add(Answers.Envelope("MatchFound", new JsonObject { ["gameID"] = gameID, ["players"] = players, ["gameOptions"] = options }));
						return true;
					}
					catch (Exception) {}
				}
				waiting[queue] = new Waiting { Push = push, Account = account, Options = options };
			}
			return true;
		}

		/// <summary>Takes the connection's account out of the queue it waits in, if any.</summary>
		private static void leave(Account account, Action<JsonObject> push)
		{
			foreach (var entry in new List<KeyValuePair<string, Waiting>>(waiting))
				if (waits(entry.Value, account, push)) waiting.Remove(entry.Key);
		}

		/// <summary>Whether the waiting one is this connection or, from an earlier sign-in, its account.</summary>
		private static bool waits(Waiting waiting, Account account, Action<JsonObject> push)
		{
			return waiting.Push == push || (account != null && waiting.Account == account);
		}
	}
}
