/*
 * Maps selection kind names to constructors for their selection commands. Each constructor takes
 * the base class's CurrentCommand and a cancelled flag. Callers can also ask whether the current
 * command overrides cancelling.
 */
using System;
using System.Collections.Generic;

using solnerex.core.selection.selectionNodeCommands;
using zen.src.match.selection.commands;

namespace zen.src.match.selection.components
{
    public class ZenSelectionNodeCommandFactory : solnerex.core.selection.SelectionNodeCommandFactory
    {
        public ZenSelectionNodeCommandFactory() : base()
        {
        }

        /// <summary>
        /// A new dictionary is built on every read, so callers should not expect changes to it to
        /// persist between reads.
        /// </summary>
        protected override Dictionary<string, Func<bool, SelectionCommand>> Factories
        {
            get
            {
                // Dictionary.Add throws on a repeated key, so each kind name may appear only once
                // here.
                Dictionary<string, Func<bool, SelectionCommand>> factories = new Dictionary<string, Func<bool, SelectionCommand>>();
                // Each lambda reads CurrentCommand when it is invoked, not when the table is
                // built. For example, a table read earlier still passes whatever command is
                // current at call time.
                factories.Add("TilePlacement", (bool cancelled) => new TilePlacementSelectionCommand(CurrentCommand, cancelled));
                factories.Add("CoordinateSelection", (bool cancelled) => new CoordinateSelectionCommand(CurrentCommand, cancelled));
                factories.Add("OrientationChoice", (bool cancelled) => new OrientationSelectionCommand(CurrentCommand, cancelled));
                factories.Add("DedicationTypeChoice", (bool cancelled) => new DedicationTypeChoiceSelectionCommand(CurrentCommand, cancelled));
                factories.Add("DedicationColorChoice", (bool cancelled) => new DedicationColorChoiceSelectionCommand(CurrentCommand, cancelled));
                factories.Add("DiscardTargets", (bool cancelled) => new DiscardSelectionCommand(CurrentCommand, cancelled));
                factories.Add("TradeTargets", (bool cancelled) => new TradeSelectionCommand(CurrentCommand, cancelled));
                factories.Add("PlacePavilion", (bool cancelled) => new PlacePavilionSelectionCommand(CurrentCommand, cancelled));
                factories.Add("FavorToHonor", (bool cancelled) => new FavorToHonorSelectionCommand(CurrentCommand, cancelled));
                factories.Add("TileRotation", (bool cancelled) => new RotateTileSelectionCommand(CurrentCommand, cancelled));
                factories.Add("RotateTileOrientationChoice", (bool cancelled) => new RotateTileOrientationSelectionCommand(CurrentCommand, cancelled));
                return factories;
            }
        }

        /// <summary>
        /// This is true only when the current command's runtime type implements ICancelOverrider. A
        /// null CurrentCommand gives false.
        /// </summary>
        public bool CancelOverridden
        {
            get { return CurrentCommand is ICancelOverrider; }
        }
    }
}
