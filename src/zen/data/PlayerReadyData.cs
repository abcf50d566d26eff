/*
 * Tracks which of a fixed set of players still owe a ready signal, and lets each player's entity
 * ask whether it is ready. WaitingOnPlayers holds the set. PlayerReadyData reads it for the
 * EntityComponent found when it is attached to a composition.
 */
using System.Linq;

using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands;

namespace zen.data
{
	public class WaitingOnPlayers: IVersionedModel
	{
		readonly EntityID[] players;
		readonly VersionedSet<EntityID> waitingOn;

		public WaitingOnPlayers(params EntityID[] players)
		{
			this.players = players;
			waitingOn = new VersionedSet<EntityID>();
		}

		public bool Waiting {get { return waitingOn.Any();}}
		public void BeginWait()
		{
			// Starts a round by putting every player back in the set. For example, with players A
			// and B, after Ready(A) A is ready and Waiting is still true; after Ready(B) Waiting
			// becomes false.
			waitingOn.Set(players);
		}

		public void EndWait()
		{
			waitingOn.Clear();
		}

		public void Ready(EntityID player)
		{	waitingOn.Remove(player);}
		
		/// <summary>
		/// True for any player not in the set, so every player counts as ready when no wait is
		/// running.
		/// </summary>
		public bool IsReady(EntityID player) {return !waitingOn.Contains(player);}

		public ulong Version { get { return waitingOn.Version; } }
	}

	public class PlayerReadyData : DataComponent, IVersionedModel
	{
		readonly WaitingOnPlayers waitList;
		EntityComponent entity;

		public PlayerReadyData(WaitingOnPlayers waitList)
		{
			this.waitList = waitList;
		}

		protected override void attaching(DataComposition composition)
		{
			// IsReady reads the entity, so it needs this lookup to have run first.
			composition.GetOne(out entity);
		}

		public bool IsWaiting {get{return waitList.Waiting;}}

		public bool IsReady {get { return waitList.IsReady(entity.EntityID); }}

		/// <summary>
		/// Reports 0 while detached, so the list's changes only count once the component is
		/// attached.
		/// </summary>
		public ulong Version { get { return Attached ? waitList.Version : 0; } }
	}
}
