using System.Collections.Generic;
using solnerex.core.match.selection.messages;
using solnerex.core.session;

namespace solnerex.core.match.selection
{
    public interface ISelectionNodeFactory {
		/// <summary>
		/// Get the selections for the given message.
		/// </summary>
        ISelectionRoot GetSelection(SelectionMessage message);
 
		/// <summary>
		/// Get the selections for the given target information. The final selection will send the selection with the selected target id.
		/// </summary>
		/// <param name="info">Info.</param>
        /// <param name="parent">Parent selection.</param>
		/// <param name="susequent">The selections that will be made after this one in order.</param>
        TargetInfoNode GetSelection(TargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> susequent);

        /// <summary>
        /// Maps each selectable action to its array of target information, one entry per action.
        /// </summary>
        IActionSelection GetSelection(Dictionary<SelectableAction, TargetInformation[]> actions, ISelectionRoot root, ISelectionNode parent);

        /// <summary>
        /// Unlike the TargetInformation overload, this one takes a source entity and no mayCancel
        /// flag or subsequent targets.
        /// </summary>
        MultipleTargetInformationNode GetSelection(MultipleTargetInformation info, EntityID source, ISelectionRoot root, ISelectionNode parent);

        session.ISessionWriter SessionWriter { get; }
    }
}
