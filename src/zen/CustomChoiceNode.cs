using System.Collections.Generic;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.messages.outgoing;
using solnerex.core.match.selection;

namespace zen
{
	/// <summary>
	/// A choice among the offer's buttons, of the offer's kind (a pavilion to build, favor to trade
	/// for honor); the answer is the chosen button's index, -1 when declined.
	/// </summary>
	public class CustomChoiceNode : RootSelection, ICustomChoice
	{
		private readonly CustomChoiceRequired message;

		public CustomChoiceNode(CustomChoiceRequired message, ISelectionNodeFactory factory)
			: base(message, factory)
		{
			this.message = message;
		}

		public IList<LocalizableText> Choices
		{
			get { return message.Buttons; }
		}

		public EntityID SourceEntity
		{
			get { return message.SourceEntity; }
		}

		public int? SelectedNumber { get; private set; }

		public void Select(int selection)
		{
			SelectedNumber = selection;
		}

		public ISelectionNode PeekNode(int number)
		{
			return null;
		}

		public override bool MayAdvance
		{
			get { return SelectedNumber != null; }
		}

		public override ISelectionNode NodeToAdvanceTo()
		{
			return null;
		}

		protected override object getResponseMessage(bool cancelled)
		{
			return new GameCustomChoice(message.GameID, cancelled ? -1 : SelectedNumber.Value, message.Counter);
		}

		protected override string GetKind()
		{
			return message.Kind;
		}

		protected override bool hasClearableState
		{
			get { return SelectedNumber != null; }
		}

		protected override void clearState()
		{
			SelectedNumber = null;
		}
	}
}
