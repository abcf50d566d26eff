/*
 * Min and Max are read from the XTargetInformation, while the chosen number stays null until
 * Select sets it.
 */
namespace solnerex.core.match.selection
{
    /// <summary>
    /// Asks the player to enter an X value.
    /// 
    /// Implements X Cost Target
    /// </summary>
    class XTargetNode : TargetInfoNode, IIntegerSelection
    {
        XTargetInformation targetInfo;

        public XTargetNode(ISelectionNodeFactory factory, XTargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, System.Collections.Generic.IEnumerable<TargetInformation> subsequent) : base(factory, info, mayCancel, root, parent, subsequent)
        {
            targetInfo = info;
        }

        protected override bool satisfied
        {
            get
            {
                // When Forced is false the node is satisfied even with no number. When Forced is
                // true it waits until Select has been called.
                return !targetInfo.Forced || SelectedNumber != null;
            }
        }

        protected override TargetResponse getResponse()
        {
            // Requires a selected number, because reading .Value throws InvalidOperationException
            // when SelectedNumber is null.
            return new IntTargetResponse(SelectedNumber.Value);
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
		#region IIntegerSelection implementation

        public int? SelectedNumber { get; private set; }

        /// <summary>
        /// The value is stored as given; Min and Max are exposed to the caller but not enforced
        /// here.
        /// </summary>
        public void Select(int selection)
        {
            SelectedNumber = selection;
        }

        public int Min
        {
            get
            {
                return targetInfo.Min;
            }
        }

        public int Max
        {
            get
            {
                return targetInfo.Max;
            }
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
