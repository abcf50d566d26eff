/*
 * Predicts sending mulligan redraw cards back to the deck. `execute` registers with the
 * PrescienceAuthority, builds one `EntityMovedCommand` per card targeting `deckID`, and yields
 * them inside a `PostMulliganReturnSequence`. `GetRewindCommand` finds each card's parent in the
 * true timeline and returns a parallel command that re-adds every card to that parent in the match
 * data. `ToString` lists the cards by name or ID.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.data;
using solnerex.core.data.composition;
using cardinal.src.match;
using hydra.match.commands.sequences;
using UnityEngine;
using cardinal.match.prediction;

namespace cardinal.match.commands.prediction
{
  public class PredictMulliganReturn : Command, IPrediction
  {
    private readonly List<EntityID> redraw;
    private readonly EntityID deckID;

    public PredictMulliganReturn(IEnumerable<EntityID> redraw, EntityID deckID)
    {
      // The IDs are copied into a list, which keeps their order for both the moves and `ToString`.
      this.redraw = new List<EntityID>(redraw);
      this.deckID = deckID;
    }

    protected override IEnumerator execute()
    {
      Finder.FindOrThrow<PrescienceAuthority>().Add(this);

      List<Command> sequence = new List<Command>();

      // An empty redraw list still yields the sequence, with no move commands in it.
      foreach (EntityID entity in this.redraw)
      {
        sequence.Add(new EntityMovedCommand(entity, this.deckID));
      }

      yield return new PostMulliganReturnSequence(null, "PostMulliganReturn", sequence);
    }

    public Command GetRewindCommand()
    {
      TrueTimelineMatchData truth = TrueTimelineMatchData.Find();
      HydraMatchData match = Finder.FindOrThrow<HydraMatchData>();

      List<Command> rewinds = new List<Command>();
      foreach (EntityID entity in this.redraw)
      {
        // The target pile is the parent recorded in the true timeline, while both the card and the
        // pile are then looked up in the match data that gets changed.
        EntityID parentEntity = truth.Entities[entity].Parent.EntityID;
        EntityComponent cardComp = match.Entities[entity];
        EntityComponent pileComp = match.Entities[parentEntity];
        rewinds.Add(rewind(cardComp, pileComp).AsCommand());
      }

      // All the rewinds run together. Each one completes in a single step.
      return new ExecuteParallel(rewinds);
    }

    private IEnumerator rewind(EntityComponent card, EntityComponent pile)
    {
      // The reparenting happens when the enumerator is first advanced, and nothing else follows.
      pile.AddChild(card);
      yield break;
    }

    public override string ToString()
    {
      EntitiesProvider entities = Finder.TryFind<EntitiesProvider>();
      StringBuilder sb = new StringBuilder(base.ToString()).Append("(");
      // Separators go only between items; for example, three cards print as "(A, B, C)".
      for (int i = 0; i < this.redraw.Count; i++)
      {
        if (i > 0)
        {
          sb.Append(", ");
        }
        appendEntity(sb, this.redraw[i], entities);
      }
      sb.Append(")");
      return sb.ToString();
    }

    private static StringBuilder appendEntity(StringBuilder sb, EntityID entity, EntitiesProvider entities)
    {
      string name = (entities != null) ? entities.Entities[entity].GetOne<NameLookup>().Name : null;
      if (string.IsNullOrEmpty(name))
      {
        sb.Append(entity);
      }
      else
      {
        sb.Append(name);
      }
      return sb;
    }

    bool cardinal.match.prediction.IPrediction.Completed
    {
      get
      {
        return this.Completed;
      }
    }
  }
}
