/*
 * Records a single coordinate choice, restricted to the pairs listed in the target info. Select
 * stores only permitted pairs and sets a flag that both satisfies the node and makes it clearable.
 * getResponse packages the stored pair for sending.
 */
using solnerex.core.match.selection;
using System;
using System.Collections.Generic;
using System.Linq;

using zen.src.match.selection.messages;

public class CoordinateNode : TargetInfoNode {
    private int selectionX;
    private int selectionY;
    public readonly List<Tuple<int, int>> validSelections;

    private bool selectionMade = false;

    public CoordinateNode(SelectionNodeFactory factory,
                          CoordinateTargetInfo info, 
                          bool mayCancel,
                          ISelectionRoot root, 
                          ISelectionNode parent, 
                          IEnumerable<TargetInformation> subsequent): 
        base(factory, info, mayCancel, root, parent, subsequent) {
        validSelections = info.ValidCoordinates;
    }

    public bool MaySelect(int x, int y) {
        // Tuple compares by value, so Tuple.Create(3, 4) matches a stored (3, 4) even though it is
        // a new object.
        return validSelections.Contains(Tuple.Create(x, y));
    }

    public void Select(int x, int y) {
        // A pair that is not allowed is ignored silently and leaves any earlier choice in place.
        if (MaySelect(x, y)) {
            this.selectionX = x;
            this.selectionY = y;
            this.selectionMade = true;
        }
    }

    /// <summary>
    /// Before any selection this returns (0, 0), the default int values. It still returns the last
    /// pair after clearState.
    /// </summary>
    public zen.Coordinates PreviousSelection() {
        return new zen.Coordinates(this.selectionX, this.selectionY);
    }

    protected override bool satisfied {
        get {
            return this.selectionMade;
        }
    }

    protected override TargetResponse getResponse() {
        return new CoordinateTargetResponse(this.selectionX, this.selectionY);
    }

    protected override bool hasClearableState {
        get {
            return this.selectionMade;
        }
    }

    protected override void clearState() {
        // Only the flag is reset; the old x and y stay stored but stop counting as a selection.
        this.selectionMade = false;
    }

    protected override string GetKind() {
        // This is the same string as the CoordinateSelection key in
        // ZenSelectionNodeCommandFactory.
        return "CoordinateSelection";
    }
}
