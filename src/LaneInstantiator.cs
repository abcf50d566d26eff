/*
 * Calls Instantiate on the required sibling TriggeredInstantiator every time this component is
 * enabled, so each re-enable instantiates again.
 */
using UnityEngine;

using solnerex.core;

[RequireComponent(typeof(TriggeredInstantiator))]
public class LaneInstantiator : MonoBehaviour
{
    private TriggeredInstantiator instantiator;
    
    private void OnEnable()
    {
        instantiator = gameObject.GetComponent<TriggeredInstantiator>();
        instantiator.Instantiate();
    }
}
