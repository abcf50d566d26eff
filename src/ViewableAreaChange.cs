/*
 * Bubble event carrying a viewable area's position and size as read-only vectors.
 */
using UnityEngine;

public class ViewableAreaChange : BubbleEvent {
    public readonly Vector3 Position;
    public readonly Vector3 Size;

    public ViewableAreaChange(Vector3 position, Vector3 size) {
        Position = position;
        Size = size;
    }
}
