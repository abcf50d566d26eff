/*
 * A per-entity ready flag backed by a shared WaitingOnPlayers list. Attaching takes the
 * EntityComponent from the composition, and IsReady looks that entity's ID up in the list. Version
 * follows the list's version and is 0 while the component is not attached.
 */
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.match.data
{
	public class PlayerReadyData : DataComponent, IVersionedModel
	{
		private readonly WaitingOnPlayers waitList;
		private EntityComponent          entity;

		public PlayerReadyData(WaitingOnPlayers waitList)
		{
			this.waitList = waitList;
		}

		override protected void attaching(DataComposition composition) { composition.GetOne(out entity); }

		public bool IsWaiting { get { return waitList.Waiting; } }
		/// <summary>
		/// entity is set only in attaching, so IsReady needs the component to be attached first.
		/// </summary>
		public bool IsReady   { get { return waitList.IsReady(entity.EntityID); } }

		public ulong Version { get { return !Attached ? 0 : waitList.Version; } }
	}
}
