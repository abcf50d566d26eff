/*
 * Yields a list of commands in order and reroutes each EntityMovedCommand through a presentation
 * area. For such a command the moved entity is detached from its parent and added to the area. The
 * command then runs inside a RunCommandsInCurveGroup, with the parent's children as source
 * secondaries and the destination's children as destination secondaries. Afterwards the entity is
 * removed from the area, and any other command is yielded unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.prefabs.implementations.byflavor;
using zen.src.zen.match.pile;
using zen.attributes;

namespace zen.src.match.animations.commands {
	public class RunCommandsThroughPresentationArea : Command {
		private LotusPresentationArea presentArea;
        private string presentAreaName;
		private IEnumerable<Command> commands;
		private PrefabFlavorContext context;

		public RunCommandsThroughPresentationArea(LotusPresentationArea presentArea, string presentAreaName, PrefabFlavorContext context, IEnumerable<Command> commands) {
			this.presentArea = presentArea;
            this.presentAreaName = presentAreaName;
			this.context = context;
			this.commands = commands;
		}

		protected override IEnumerator execute() {
			foreach (Command command in commands) {
				if (command is EntityMovedCommand) {
					var moving = new List<EntityComponent> {(command as EntityMovedCommand).Entity};
					// Read before the entity is detached, so this list still includes the moving
					// entity itself.
					var sources = (command as EntityMovedCommand).Entity.Parent.Children.ToList();
					foreach (EntityComponent entity in moving) {
						entity.Parent.RemoveChild(entity);
					}
					presentArea.AddEntities(moving);
			        yield return new RunCommandsInCurveGroup(sources, moving, (command as EntityMovedCommand).Destination.Children, context, new List<Command>
			        {
                        command
			        });
					presentArea.RemoveEntities(moving);
				} else {
					yield return command;
				}
			}
		}
	}
}
