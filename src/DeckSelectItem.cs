/*
 * Shows one deck in the deck list. On the first dirty update it creates the inner deck renderer,
 * and on every dirty update it forwards its data, selection and index to that renderer.
 */
using solnerex.core.layout.itemlist;
using solnerex.core.input.ui.button.FourState;
using hydra.deckeditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is the in-editor representation of a deck in the deck list.
/// </summary>
[RequireComponent(typeof(SubscriptionProvider))]
public class DeckSelectItem : SubscriptionItemRenderer
{
    [SerializeField] private TriggeredInstantiator deckInstantiator;
    [SerializeField] private GameObject controls;

    private IHydraItemRenderer deck;
    
    protected override void Awake()
    {
        base.Awake();
        controls.SetActive(false);
    }

    protected override void dirtyUpdate()
    {
        // Controls appear only for the selected item. They never appear for the new-deck
        // placeholder, which is matched by reference.
        controls.SetActive(Selected && !ReferenceEquals(Data, HydraDecks.NewDeck));
        
        if (deck == null)
        {
            deckInstantiator.Instantiate<IHydraItemRenderer>(out deck);
        }
        deck.Data = Data;
        deck.Selected = Selected;
        deck.Index = Index;
    }
}
