/*
 * Request types the deck editor tutorial can inspect and deny. Reset-filter and text-filter
 * changes derive from FilterChangeRequest. Save and the two scroll requests are plain
 * DeckEditorRequests with no data of their own. A text-filter request carries which filter changed
 * and its new string value.
 */
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.data;
using UnityEngine;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.events;
using cardinal;
using cardinal.src.tutorials;
using solnerex;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.input;
using hydra.data;
using hydra.deckeditor.data;

namespace hydra.deckeditor.tutorials
{
    public class ResetFilterRequest : FilterChangeRequest
    {

    }
    public class SaveRequest : DeckEditorRequest
    {

    }
    public class ScrollDeckAreaRequest : DeckEditorRequest
    {

    }
    public class ScrollRequest : DeckEditorRequest
    {

    }
    public class TextFilterChangeRequest : FilterChangeRequest
    {
        public readonly DeckTextFilter Filter;
        public readonly string Value;

        public TextFilterChangeRequest(DeckTextFilter filter, string Value)
        {
            this.Filter = filter;
            this.Value = Value;
        }
    }
}
