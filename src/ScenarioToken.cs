/*
 * An empty MonoBehaviour with no fields or methods, used as a marker component.
 */
using solnerex.core.data.composition;
using UnityEngine;

public class ScenarioToken : MonoBehaviour
{
}
