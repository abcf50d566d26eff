/*
 * Runs a card's move to a pile as a local command while holding that card's visibility steady.
 * `execute` looks up the match data and the renderer manager, then builds a serial command that
 * moves the card entity and then sets its InPlay attribute to false. It registers itself as a
 * render requester while it yields that command's steps, and unregisters once they are done.
 * During the run, `UpdateCards` writes the visibility settings captured at construction over the
 * renderer's map until the move reports completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.attributes;
using solnerex.core.attributes.messages;
using solnerex.core.match.commands.messageCommands;

public class PredictCancel : Command, IRenderRequester
{
  private readonly Dictionary<DataComposition, VisibilityConfiguration> initial;
  private readonly EntityID cardID;
  private readonly EntityID pileID;

  public bool DidOverflow
  {
    get;
    private set;
  }

  private Command move;
  private RendererManager renderers;

  public PredictCancel(IDictionary<DataComposition, VisibilityConfiguration> initial, EntityID cardID, EntityID pileID)
  {
    // The dictionary is copied, so later changes to the caller's dictionary do not change what
    // `UpdateCards` applies.
    this.initial = new Dictionary<DataComposition, VisibilityConfiguration>(initial);
    this.cardID = cardID;
    this.pileID = pileID;
  }

  protected override IEnumerator execute()
  {
    var match = Finder.FindOrThrow<HydraMatchData>();
    this.renderers = Finder.FindOrThrow<RendererManager>();
    // `move` must be assigned before registering, because `UpdateCards` reads `move.Completed`.
    this.move = this.getPredictCancelToRun(match.Entities[cardID], pileID);
    this.renderers.Register(this);

    // Each inner step is handed to this command's caller, so unregistering waits until the last
    // step has been yielded.
    foreach (object step in this.move)
    {
      yield return step;
    }

    this.renderers.Unregister(this);

    yield break;
  }

  void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
  {
    // For example, if `initial` maps composition A to config X, then `cards[A]` is X for every
    // update until the move completes. After that, entries are no longer overwritten.
    if (!move.Completed)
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

  private Command getPredictCancelToRun(EntityComponent entity, EntityID destination)
  {
    AttributeModified inPlayFalse = new AttributeModified()
    {
      EntityID = entity.EntityID,
      Attribute = HydraAttributes.InPlay.Factory(false)
    };
    // The order is fixed: the card is moved to the destination first, and InPlay is cleared
    // second.
    return new ExecuteSerial(new EntityMovedCommand(entity.EntityID, destination), new solnerex.core.match.commands.messageCommands.AttributeModifiedCommand(inPlayFalse));
  }
}
