using solnerex.core.util;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace solnerex.core.commands {
	/// <summary>
	/// Holds commands through weak references so the registry does not keep them alive. Entries
	/// that are completed or collected are pruned lazily.
	/// </summary>
	public sealed class CommandRegistry : ICommandRegistry {
		private readonly List<WeakReference> runningCommands;

		public CommandRegistry() {
			runningCommands = new List<WeakReference>();
		}

		// add command to our list of monitored commands       
		public void NewCommand(Command command) {
			lock(runningCommands) {
				// clean out dead references when we add new ones
				for(int i = runningCommands.Count - 1; i >= 0; i--) {
					var commandTarget = runningCommands[i].Target as Command;
					if(commandTarget == null || commandTarget.Completed) {
						runningCommands.RemoveAt(i);
					}
				}

				// Short weak reference: cleared as soon as the command is collected.
				runningCommands.Add(new WeakReference(command, false));
			}
		}

		//used to manually sync existing commands (like from a reloaded manager), mostly for debugging
		public void AddExistingCommands(IEnumerable<Command> existingCommands) {
			lock(runningCommands) {
				// No pruning or duplicate check here, so a command added twice is reported twice
				// until it completes.
				runningCommands.AddRange(existingCommands.Select(command => new WeakReference(command, false)));
			}
		}

        //enumerate through our references, pruning dead ones
        private IEnumerable<Command> AliveReferences() {
            for(int i = runningCommands.Count - 1; i >= 0; i--) {
                var actualCommand = runningCommands[i].Target as Command;
                if(actualCommand == null || actualCommand.Completed) {
                    runningCommands.RemoveAt(i);
                } else {
                    yield return actualCommand;
                }
            }
        }

        // get all commands for the manager that havent started yet
        public IEnumerable<Command> GetPendingCommands() {
            //locking the list, since these methods may be run from different threads
            lock(runningCommands) {
                foreach(var command in AliveReferences()) {
                    // Completed commands are already dropped, so not started means pending.
                    if(!command.Started) {
                        yield return command;
                    }
                }
            }
        }

		// get all commands for the manager that are running
		public IEnumerable<Command> GetRunningCommands() {
            //locking the list, since these methods may be run from different threads
            lock(runningCommands) {
                foreach(var command in AliveReferences()) {
                    if(command.Started) {
                        yield return command;
                    }
				}
			}
		}
    }

	/// <summary>
	/// Keeps a coroutine waiting until every command reports Completed. An empty sequence finishes
	/// at once.
	/// </summary>
	public class UntilCompleted : CustomYieldInstruction {
		private readonly IEnumerable<Command> commands;

		public UntilCompleted(Command command) {
			this.commands = command.Only();
		}

		public UntilCompleted(Command command, params Command[] moreCommands) {
			this.commands = command.Only().Concat(moreCommands);
		}

		/// <summary>
		/// The sequence is enumerated on every check, so a lazy query is re-evaluated each time.
		/// </summary>
		public UntilCompleted(IEnumerable<Command> commands) {
			this.commands = commands;
		}

		public override bool keepWaiting {
			get {
				bool keepWaiting = false;
				// Stops at the first command that has not completed.
				foreach(var command in commands) {
					if(!command.Completed) {
						keepWaiting = true;
						break;
					}
				}

				return keepWaiting;
			}
		}
	}
}
