/*
 * Event type with no payload, signalling an element's destruction.
 */
using UnityEngine;

public class SOLNEREXElementDestroyed : SOLNEREXEvent
{
}
