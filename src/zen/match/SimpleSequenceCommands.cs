/*
 * Builds sequence commands so each sequence ID yields a real command only once. Later requests for
 * the same ID get an empty no-op sequence instead.
 */
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.prefabs.implementations.byflavor;
using System;
using System.Collections.Generic;
using zen.src.match.sequences;

namespace zen.match {
public class SimpleSequenceCommands : SequenceCommands {
  /// <summary>
  /// IDs this instance has already built; the list is never cleared.
  /// </summary>
  private List<SequenceID> executedSequences = new List<SequenceID>();

  protected override SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot) {
    if (!this.executedSequences.Contains(id)) {
      // A specific command from GetCommand is used when there is one; null falls back to a
      // GenericSequence.
      var command = this.GetCommand(id, name, attributes, sequence) ??
            this.Generic(id, name, attributes, sequence);
      // Only root commands that observe context receive a fresh flavor context.
      if (isRoot && command is IObserveContext context) {
        context.SetContext(new PrefabFlavorContext());
      }
      this.executedSequences.Add(id);
      return command;
    } else {
      return new NoopSequence(id, name, new List<Command>());
    }
  }
  protected override SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence) {
    return new GenericSequence(id, name, sequence);
  }
}
}
