/*
 * Applies a new search query to a deck text filter, after letting the tutorial endorser approve or
 * deny the change.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using UnityEngine;

namespace hydra.deckeditor.commands
{
  public class DeckTextFilterChange : Command
  {
    private readonly DeckTextFilter filter;
    private readonly string query;

    public DeckTextFilterChange(DeckTextFilter filter, string query)
    {
      this.filter = filter;
      this.query = query;
    }

    protected override IEnumerator execute()
    {
      var scene = Finder.FindOrThrow<IDeckEditorTutorial>();
      var allow = true;
      if (allow)
      {
        var request = new TextFilterChangeRequest(filter, query);
        Coroutine endorsement;
        // The endorser may return a coroutine to wait on, or null when there is nothing to wait
        // for. Denied is read only after that.
        scene.EndorseRequest(request, out endorsement);
        if (endorsement != null)
        {
          yield return endorsement;
        }
        allow &= !request.Denied;
      }
      if (allow)
      {
        // When the request is denied, the filter keeps its previous query.
        filter.SearchQuery = query;
      }
    }
  }
}
