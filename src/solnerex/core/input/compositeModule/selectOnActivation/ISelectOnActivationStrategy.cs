/*
 * Contract that maps the GameObject selected at deactivation to the GameObject to select now.
 */
using UnityEngine;

namespace solnerex.core.input.compositeModule.selectOnActivation
{
    public interface ISelectOnActivationStrategy : ISearchableStrategy
    {
        GameObject GetSelection(GameObject lastSelectionOnDeactivation);
    }
}
