/*
 * Selectable list entry that creates one DeckRenderer2d on its first data change. During dirty
 * updates it copies its selection, data and index onto that renderer. It also toggles highlight
 * and mouse-over objects.
 */
using System;
using UnityEngine;

using solnerex.core.input;
using solnerex.core.data.composition;

public class DeckRendererSelectionUI : HydraItemRenderer<IDataComposition>
{    
    [SerializeField]
    private TriggeredInstantiator instantiator;
    
    [SerializeField]
    private GameObject highlight;

    [SerializeField]
    private GameObject mouseoverEffect;
    
    private DeckRenderer2d deck;

    private InputManager input;

    private void Awake()
    {
        // Both effects start hidden until selection or hover turns them on.
        highlight.SetActive(false);
        mouseoverEffect.SetActive(false);
    }

    private void Start()
    {
        input = InputManager.Find();
    }

    protected override void dataChanged()
    {
        base.dataChanged();

        if (deck == null)
        {
            // The renderer is created only once. Later data changes reuse it.
            instantiator.Instantiate<DeckRenderer2d>(out deck);
        }
    }
    
    protected override void Update()
    {
        base.Update();
        // The hover effect is suppressed while selected. The input set in Start is needed here.
        mouseoverEffect.SetActive(!Selected && input.IsMouseOver(transform));
    }
    

	protected override void dirtyUpdate()
    {
        base.dirtyUpdate();
        // This relies on dataChanged having already created deck.
        deck.Selected = Selected;
        deck.Data = Data;
        deck.Index = Index;
        
        highlight.gameObject.SetActive(Selected);
    }
}
