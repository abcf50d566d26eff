/*
 * Contract that picks the next Selectable from the current selection and a collection of allowed
 * ones, using an input detector. The bool result accompanies the choice, which is passed out.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using solnerex.core.input.compositeModule.inputDetection;

namespace solnerex.core.input.compositeModule.navigation {
    public interface ISelectionNavigationStrategy : ISearchableStrategy
    {
        bool GetSelectionNavigation(InputDetector inputDetector, Selectable currentSelection, ICollection<Selectable> validSelectables, out Selectable newSelection);
    }
}
