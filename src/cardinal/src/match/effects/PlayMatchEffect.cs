using System.Collections;
using solnerex.core.commands;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.effects
{
	/// <summary>
	/// Plays a match effect on an entity, completes when the effect does, then destroys it.
	/// </summary>
	public class PlayMatchEffect : Command
	{
		private readonly MatchEffectConfig config;
		private readonly EntityComponent entity;

		public PlayMatchEffect(MatchEffectConfig config, EntityComponent entity)
		{
			this.config = config;
			this.entity = entity;
		}

		protected override IEnumerator execute()
		{
			var area = new GameObject(config.name).AddComponent<MatchEffectsArea>();
			area.Init(config, entity);
			area.Play(null);
			while (!area.Completed)
			{
				yield return null;
			}
			Object.Destroy(area.gameObject);
		}
	}
}
