using System.Collections;
using cardinal.src.match.messages.effects;
using solnerex.core.match.commands;

namespace cardinal.src.match.commands.effectCommands
{
	public class CardCreatedEffectCommand : SequenceEffect<CardCreatedEffect>
	{
		[MessageCommandConstructor]
		public CardCreatedEffectCommand(CardCreatedEffect effect) : base(effect)
		{ }

		/// <summary>
		/// Plays nothing itself: the sequence holding it reads the effect.
		/// </summary>
		protected override IEnumerator execute()
		{
			yield break;
		}
	}
}
