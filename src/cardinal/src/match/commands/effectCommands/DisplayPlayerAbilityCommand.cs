/*
 * Plays HUD ability effects for each player listed in a DisplayPlayerAbilityEffect. For each
 * target, the first entity in its list is taken as the player. Comparing that player's owner with
 * Player1AccountID chooses the side. Every ability effect is then played in order, and each
 * routine is stepped inline, so the effects run one after another rather than together.
 */
using System.Collections;

using cardinal.attributes;
using cardinal.match.UI;
using cardinal.src.match.messages;
using solnerex.core.match;
using solnerex.core.match.commands;

namespace cardinal.src.match.commands.effectCommands
{
	public class DisplayPlayerAbilityCommand : SequenceEffect<DisplayPlayerAbilityEffect>
	{
		readonly DisplayPlayerAbilityEffect effect;

		[MessageCommandConstructor]
		public DisplayPlayerAbilityCommand(DisplayPlayerAbilityEffect effect) : base(effect)
		{
			this.effect = effect;
		}

		protected override IEnumerator execute()
		{
			HUDEffects hudEffects = HUDEffects.Find();

			foreach (EntityListTargetResponse target in effect.Players)
			{
				HydraMatchData matchData = HydraMatchData.Find();
				// Only the first entity of each target's list is used, so the list must not be
				// empty.
				EntityComponent player = matchData.Entities[target.EntityList[0]];
				bool isPlayer1 = player.OwningPlayerID == matchData.Player1AccountID;

				for (int i = 0; i < effect.AbilityEffects.Length; i++)
				{
					AbilityEffects ability = effect.AbilityEffects[i];
					IEnumerator effectRoutine = hudEffects.PlayPlayerEffect(ability, isPlayer1);
					// A null routine from PlayPlayerEffect means that ability has nothing to show,
					// and it is skipped.
					if (effectRoutine != null)
					{
						while (effectRoutine.MoveNext())
						{
							yield return effectRoutine.Current;
						}
					}
				}
			}
		}
	}
}
