/*
 * Drag contract for a match: StartDrag takes a drag source and returns a bool, and EndDrag closes
 * the drag.
 */
using solnerex.core.match;
using solnerex.core.layout;
using UnityEngine;

public interface IMatchDragHandler {
    bool StartDrag(MatchDragSource source);
    void EndDrag();
}
