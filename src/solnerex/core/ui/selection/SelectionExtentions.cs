/*
 * Extension methods that follow the EventSystem's current selection to the nearest
 * SubscriptionProvider and then to that provider's data. Each returns null or default as soon as a
 * link in that chain is missing.
 */
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.ui.selection
{
    public static class SelectionExtentions
    {
        public static SubscriptionProvider GetSelectedProvider(this EventSystem system)
        {
            SubscriptionProvider selected = null;

            if( system.currentSelectedGameObject != null )
            {
                // GetComponentInParent checks the selected object itself before its ancestors.
                selected = system.currentSelectedGameObject.GetComponentInParent<SubscriptionProvider>();
            }

            return selected;
        }

        public static DataComposition GetSelectedData(this EventSystem system)
        {
            DataComposition data = null;

            SubscriptionProvider selectedProvider = system.GetSelectedProvider();

            if( selectedProvider != null )
            {
                data = selectedProvider.Data;
            }

            return data;
        }

        public static TData GetSelectedData<TData>(this EventSystem system) where TData : DataComponent
        {
            TData component = default(TData);

            // With no selection or provider, default(TData) is returned without calling TryGetOne;
            // otherwise GetSelectedData runs a second time for the lookup.
            if( system.GetSelectedData() != null )
            {
                component = system.GetSelectedData().TryGetOne<TData>();
            }

            return component;
        }
    }
}
