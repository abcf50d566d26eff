/*
 * Bubble event carrying the element whose state changed.
 */
using UnityEngine;

public class SOLNEREXElementChanged : BubbleEvent
{
    public readonly IDWDElement Element;

    public SOLNEREXElementChanged(IDWDElement element)
    {
        Element = element;
    }
}
