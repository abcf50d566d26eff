/*
 * MonoBehaviour with no members, so adding it gives a GameObject no behaviour.
 */
using UnityEngine;
using solnerex.core.data.composition;
using hydra.enums;
using solnerex.core.archetypes;

public class HydraDeckRenderer : MonoBehaviour
{    
}
