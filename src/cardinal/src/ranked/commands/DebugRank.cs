/*
 * Loads rank data from the RankProvider through a LoadAsyncData command, waits for it, then logs
 * the current rank's name.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.@async;
using UnityEngine;

namespace cardinal.src.ranked.commands
{
	public class DebugRank : Command
	{
		protected override IEnumerator execute()
		{
			RankProvider rank = Finder.FindOrThrow<RankProvider>();
			yield return CommandUtil.Execute(new LoadAsyncData(rank));
			Debug.Log("Current Rank: " + RankUtil.RankToName(rank.CurrentRank));
		}
	}
}
