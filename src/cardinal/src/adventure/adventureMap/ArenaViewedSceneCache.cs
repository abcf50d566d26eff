/*
 * Keeps a per-mode snapshot of each arena draft's entry id, wins and losses, and the last node
 * played in each mode. When the map is shown again, GetLastDraftResult can then tell whether the
 * last match was won or lost. On each session connect, SetData waits for the adventure provider
 * and takes the snapshots. It then waits for the account and caches the tier data. On each match
 * found, the snapshot for the mode named in the game options is refreshed just before the match.
 * After the match, the live counts differ from the snapshot by the result.
 */
using cardinal.adventure;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.draft;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;
using hydra.enums;
using System.Collections;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap
{
	public class ArenaViewedSceneCache : MonoBehaviour
	{
		private AdventureProvider adventureProvider;
		private SessionProvider sessionProvider;
		private AccountProvider accountProvider;

		/// <summary>
		/// Null until the account is initialized; both tier properties then read from it.
		/// </summary>
		private ArenaTierData cachedTierData;
		/// <summary>
		/// -1 means no node has been recorded for that mode.
		/// </summary>
		private int lastPlayedPvENode = -1;
		private int lastPlayedPvPNode = -1;
		private int lastPlayedChaosNode = -1;
		private DraftState pvpDraftState = new DraftState();
		private DraftState pveDraftState = new DraftState();
		private DraftState chaosDraftState = new DraftState();

		/// <summary>
		/// Falls back to the PitDog tier until the tier data has been cached.
		/// </summary>
		public ArenaTiers PveTier => cachedTierData == null ? ArenaTiers.PitDog : cachedTierData.PvERank;

		public ArenaTiers PvpTier => cachedTierData == null ? ArenaTiers.PitDog : cachedTierData.PvPRank;

		private void Start()
		{
			sessionProvider = Finder.FindOrThrow<SessionProvider>();
			adventureProvider = Finder.FindOrThrow<AdventureProvider>();
			accountProvider = Finder.FindOrThrow<AccountProvider>();
			sessionProvider.AddListener<MatchFound>(handleMatchFound);
			sessionProvider.AddListener<SessionProvider.Connected>(Connecting);
		}

		private void OnDestroy()
		{
			if (sessionProvider != null)
			{
				sessionProvider.RemoveListener<MatchFound>(handleMatchFound);
				sessionProvider.RemoveListener<SessionProvider.Connected>(Connecting);
			}
		}

		private void Connecting()
		{
			// Restarts the snapshot on every connect, so the snapshots follow the server state
			// after a reconnect.
			StartCoroutine(SetData());
		}

		private IEnumerator SetData()
		{
			while (!adventureProvider.Initialized)
			{
				yield return null;
			}

			// The adventure data must be initialized before the draft counts are read; the account
			// is awaited only after these snapshots are taken.
			pveDraftState = new DraftState(adventureProvider.Quest.DraftEntryID, adventureProvider.Quest.Wins, adventureProvider.Quest.Losses);
			pvpDraftState = new DraftState(adventureProvider.Conquest.DraftEntryID, adventureProvider.Conquest.Wins, adventureProvider.Conquest.Losses);
			chaosDraftState = new DraftState(adventureProvider.Chaos.DraftEntryID, adventureProvider.Chaos.Wins, adventureProvider.Chaos.Losses);

			while (!accountProvider.Initialized)
			{
				yield return null;
			}
			cachedTierData = accountProvider.Account.GetOne<ArenaTierData>();
		}

		private void handleMatchFound(MatchFound msg)
		{
			// Only matches with a known game handler update the cache; other matches leave every
			// snapshot unchanged.
			if (msg.GameOptions.TryGetValue("gameHandler", out var value))
			{
				AdventureModel adventureModel;
				switch (value)
				{
				case "HydraDraft":
					adventureModel = adventureProvider.Quest;
					// Quest matches take the node number from the game options, and int.Parse
					// throws on non-numeric text. Conquest and chaos use the current win count as
					// the node index instead.
					lastPlayedPvENode = int.Parse(msg.GameOptions["adventureModeNodeNum"]);
					// Taken before the match is played. A win from 2 to 3 then differs from this
					// snapshot when the map returns.
					pveDraftState = new DraftState(adventureModel.DraftEntryID, adventureModel.Wins, adventureModel.Losses);
					break;
				case "HydraConquest":
					adventureModel = adventureProvider.Conquest;
					lastPlayedPvPNode = adventureModel.Wins;
					pvpDraftState = new DraftState(adventureModel.DraftEntryID, adventureModel.Wins, adventureModel.Losses);
					break;
				case "HydraChaosHandler":
					adventureModel = adventureProvider.Chaos;
					lastPlayedChaosNode = adventureModel.Wins;
					chaosDraftState = new DraftState(adventureModel.DraftEntryID, adventureModel.Wins, adventureModel.Losses);
					break;
				}
			}
		}

		/// <summary>
		/// Gives the last recorded node for the selected mode, or -1 when no mode is selected or
		/// none was recorded.
		/// </summary>
		public int LastPlayedDraftNode
		{
			get
			{
				if (!adventureProvider.SelectedMode.HasValue)
				{
					return -1;
				}
				return adventureProvider.SelectedMode.Value switch
				{
					AdventureModes.Conquest => lastPlayedPvPNode,
					AdventureModes.Quest => lastPlayedPvENode,
					AdventureModes.Chaos => lastPlayedChaosNode,
					_ => -1,
				};
			}
		}

		/// <summary>
		/// Compares the selected adventure with its snapshot. With a snapshot of 2 wins and 1 loss,
		/// 3 current wins gives Win and 2 losses gives Loss. Wins are checked first. A different
		/// draft entry id means a new draft and gives NONE. The snapshot is then overwritten, so a
		/// second call for the same state returns NONE.
		/// </summary>
		public Result GetLastDraftResult()
		{
			AdventureModel selectedAdventure = adventureProvider.SelectedAdventure;
			DraftState draft = getDraft(selectedAdventure.Mode);
			Result result = Result.NONE;
			if (draft.DraftID == selectedAdventure.DraftEntryID)
			{
				if (draft.Wins != selectedAdventure.Wins)
				{
					result = Result.Win;
				}
				else if (draft.Losses != selectedAdventure.Losses)
				{
					result = Result.Loss;
				}
			}
			updateStoredDraft(selectedAdventure);
			return result;
		}

		private DraftState getDraft(AdventureModes mode)
		{
			// Any mode other than chaos or conquest reads the quest snapshot.
			return mode switch
			{
				AdventureModes.Chaos => chaosDraftState,
				AdventureModes.Conquest => pvpDraftState,
				_ => pveDraftState,
			};
		}

		private void updateStoredDraft(AdventureModel model)
		{
			DraftState draftState = new DraftState(model.DraftEntryID, model.Wins, model.Losses);
			// Modes outside the three known ones are not stored.
			switch (model.Mode)
			{
			case AdventureModes.Quest:
				pveDraftState = draftState;
				break;
			case AdventureModes.Conquest:
				pvpDraftState = draftState;
				break;
			case AdventureModes.Chaos:
				chaosDraftState = draftState;
				break;
			}
		}

		public struct DraftState
		{
			public DraftEntryID DraftID;
			public int Wins;
			public int Losses;

			public DraftState(DraftEntryID draftID, int wins, int losses)
			{
				DraftID = draftID;
				Wins = wins;
				Losses = losses;
			}
		}

		public enum Result
		{
			NONE,
			Win,
			Loss
		}
	}
}
