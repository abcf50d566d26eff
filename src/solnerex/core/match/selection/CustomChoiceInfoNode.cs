/*
 * Lets the player pick one entry from a list of custom choices, and stores the pick as a nullable
 * number. The choice and title texts come from the CustomChoiceTargetInformation given at
 * construction. The node counts as satisfied and clearable only after Select has been called, and
 * it reports the pick as an IntTargetResponse. Clearing the node sets the pick back to null, so
 * the player must choose again.
 */
namespace solnerex.core.match.selection
{
    using solnerex.core.data.composition;
    using localization;
    using System;
    using System.Collections.Generic;

    public class CustomChoiceInfoNode : TargetInfoNode, ICustomChoice
    {
        CustomChoiceTargetInformation targetInfo;

        /// <summary>
        /// This constructor passes the given kind to the base; the overload below passes
        /// string.Empty instead.
        /// </summary>
        public CustomChoiceInfoNode(
			ISelectionNodeFactory factory,
			CustomChoiceTargetInformation info,
            bool mayCancel,
            ISelectionRoot root,
            ISelectionNode parent,
            IEnumerable<TargetInformation> subsequent,
            string kind
		) : base(factory, info, mayCancel, root, parent, subsequent, kind)
        {
            this.targetInfo = info;
        }

        public CustomChoiceInfoNode(
			ISelectionNodeFactory factory,
            CustomChoiceTargetInformation info,
            bool mayCancel,
            ISelectionRoot root,
            ISelectionNode parent,
            IEnumerable<TargetInformation> subsequent
        ) : base(factory, info, mayCancel, root, parent, subsequent, string.Empty)
        {
            this.targetInfo = info;
        }

        protected override bool satisfied
        {
            get
            {
                // Any stored value satisfies the node; nothing here checks it against the number
                // of entries in Choices.
                return SelectedNumber != null;
            }
        }

        protected override TargetResponse getResponse()
        {
            // With no pick the response carries -1, which is not a valid index into Choices.
            return new IntTargetResponse(SelectedNumber ?? -1);
        }

        protected override bool hasClearableState
        {
            get
            {
                return SelectedNumber != null;
            }
        }

        protected override void clearState()
        {
            SelectedNumber = null;
        }

        #region ICustomChoice implementation

        public IList<LocalizableText> Choices
        {
            get
            {
                return targetInfo.Choices;
            }
        }

        public IList<LocalizableText> Titles
        {
            get
            {
                return targetInfo.Titles;
            }
        }

		public EntityID SourceEntity
		{
			get
			{
				// Any caller that reads SourceEntity through ICustomChoice gets this exception.
				throw new InvalidOperationException("CustomChoiceInfoNodes don't have source entities");
			}
		}

        public int? SelectedNumber { get; private set; }

        /// <summary>
        /// Stores the number as given, with no range check, and replaces any earlier pick.
        /// </summary>
        public void Select(int selection)
        {
            SelectedNumber = selection;
        }

        #endregion
        #region ISelectionNode implementation

        /// <summary>
        /// The number argument is ignored; the node returned depends only on NodeToAdvanceTo.
        /// </summary>
        public ISelectionNode PeekNode(int number)
        {
            return NodeToAdvanceTo();
        }

        #endregion
    }
}
