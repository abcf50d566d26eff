/*
 * Runs a predicted card play and can undo it. `execute` first registers with the
 * PrescienceAuthority, then checks the destination pile in the true timeline. If that pile is
 * full, it opens an overflow selection on the match pile and stops. Otherwise it runs
 * `PlayCardSequence.PredictPlay` while registered as a render requester that holds the captured
 * visibility until the primary move finishes. `GetRewindCommand` moves the card back to the parent
 * recorded in the true timeline and clears InPlay. `ToString` prints the card and pile by name
 * where one is available.
 */
using System.Collections.Generic;
using System.Text;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.match.commands.sequences;
using UnityEngine;
using solnerex.core.data.composition;
using hydra.attributes;
using cardinal.src.match.commands.misc;
using cardinal.match.prediction;
using cardinal.src.match;
using solnerex.core.match.data;
using solnerex.core.match.commands.messageCommands;

public class PredictPlay : Command, IRenderRequester, IPrediction
{
  private readonly Dictionary<DataComposition, VisibilityConfiguration> initial;
  private readonly EntityID cardID;
  private readonly EntityID pileID;

  public bool DidOverflow
  {
    get;
    private set;
  }

  private PlayCardSequence move;
  private RendererManager renderers;
  private HydraMatchData match;
  private TrueTimelineMatchData trueTimeline;

  public PredictPlay(IDictionary<DataComposition, VisibilityConfiguration> initial, EntityID cardID, EntityID pileID)
  {
    this.initial = new Dictionary<DataComposition, VisibilityConfiguration>(initial);
    this.cardID = cardID;
    this.pileID = pileID;
  }

  protected override IEnumerator execute()
  {
    // Registration comes before the overflow check, so the prediction is recorded even when no
    // play sequence runs.
    Finder.FindOrThrow<cardinal.match.prediction.PrescienceAuthority>().Add(this);

    this.match = Finder.FindOrThrow<HydraMatchData>();
    this.trueTimeline = TrueTimelineMatchData.Find();
    this.renderers = Finder.FindOrThrow<RendererManager>();

    // The capacity check reads the true-timeline pile (its children and lane width), while the
    // overflow selection is opened on the match-data pile.
    this.DidOverflow = this.openSacrifice(match.Entities[this.pileID], trueTimeline.Entities[this.pileID]);

    // On overflow, no play sequence is started and `DidOverflow` stays true for callers to read.
    if (!this.DidOverflow)
    {
      this.move = PlayCardSequence.PredictPlay(cardID, pileID);
      this.renderers.Register(this);
      foreach (object step in this.move)
      {
        yield return step;
      }
      this.renderers.Unregister(this);
    }

    yield break;
  }

  private bool openSacrifice(EntityComponent animPile, EntityComponent truePile)
  {
    bool overflow = false;
    PlaymatLaneData widthData;
    // A pile with no lane width never overflows; a full pile means the child count has reached
    // the width, for example 5 of 5.
    if (truePile.TryGetOne(out widthData) && truePile.Children.Count >= widthData.Width)
    {
      new OverflowSelection(animPile).Execute();
      overflow = true;
    }
    return overflow;
  }

  void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
  {
    // Only the primary move is checked, so the captured visibility is released once that move
    // completes, even if later steps of the sequence are still running.
    if (!move.PrimaryMove.Completed)
    {
      foreach (var entry in initial)
      {
        cards[entry.Key] = entry.Value;
      }
    }
  }

  int IRenderRequester.Layer
  {
    get
    {
      return 2;
    }
  }

  public Command GetRewindCommand()
  {
    // The parent comes from the true timeline, so the card returns to where that timeline has it
    // rather than to the predicted pile.
    EntityID trueParentPileID = trueTimeline.Entities[cardID].Parent.EntityID;
    return rewind(cardID, trueParentPileID).AsCommand();
  }

  /// <summary>
  /// The two commands are yielded in order, moving the card first and clearing InPlay second.
  /// `AsCommand` wraps this enumerator as a single command.
  /// </summary>
  private IEnumerator rewind(EntityID cardID, EntityID pileID)
  {
    yield return new EntityMovedCommand(cardID, pileID);
    yield return new AttributeModifiedCommand(cardID, HydraAttributes.InPlay.Factory(false));
  }

  public override string ToString()
  {
    EntitiesProvider entities = Finder.TryFind<EntitiesProvider>();
    // The result is the base text followed by "(card => pile)", with each side shown as a name or
    // a raw ID.
    StringBuilder sb = new StringBuilder(base.ToString()).Append("(");
    appendEntity(sb, this.cardID, entities).Append(" => ");
    appendEntity(sb, this.pileID, entities).Append(")");
    return sb.ToString();
  }

  private static StringBuilder appendEntity(StringBuilder sb, EntityID entity, EntitiesProvider entities)
  {
    // A null provider or an empty name falls back to appending the raw `EntityID`.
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

  /// <summary>
  /// This explicit interface member exposes the command's own `Completed` flag to prediction
  /// tracking.
  /// </summary>
  bool cardinal.match.prediction.IPrediction.Completed
  {
    get
    {
      return this.Completed;
    }
  }
}
