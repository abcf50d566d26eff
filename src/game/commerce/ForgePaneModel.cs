/*
 * Holds the state of a pane that shows one card from a collection list and offers to forge it,
 * melt it or only view it. Open selects a card, Increment and Decrement move to its neighbours in
 * the list, and Close resets everything. Each change marks the component dirty so views can
 * redraw. The OK button's enabled state depends on the price and on separate ore data, so it is
 * recomputed lazily when Version or AllowOK is read and the combined version of the two has
 * changed.
 */
using System;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.ids;
using hydra.commerce;

namespace game.commerce
{

  public class ForgePaneModel : VersionedDataComponent
  {

    readonly CollectionSource cards;

    readonly SinglesCommerceProvider singles;

    readonly OreData ore;

    public Boolean IsOpen { get; private set; }

    public Boolean AllowDecrement { get; private set; }

    public Boolean AllowIncrement { get; private set; }

    Boolean _allowOK = false;

    /// <summary>
    /// Marks the component dirty only when the value actually changes, so recomputing the same
    /// result does not bump the version.
    /// </summary>
    Boolean allowOK
    {

      get
      {

        return _allowOK;

      }

      set
      {

        if (_allowOK != value)
        {

          _allowOK = value;

          markDirty();

        }

      }

    }

    /// <summary>
    /// Refreshes before answering, because the ore data can change without this model being
    /// touched.
    /// </summary>
    public Boolean AllowOK
    {

      get
      {

        updateOKButton();

        return allowOK;

      }

    }

    public DataComposition Hangers { get; private set; }

    public hydra.deckeditor.ArchetypeStack Stack { get; private set; }

    public Modes Mode { get; private set; }

    public enum Modes
    {

      View,

      Forge,

      Melt

    }

    public int Price { get; private set; }

    public ForgePaneModel(CollectionSource cards, SinglesCommerceProvider prices, OreData ore)
    {

      if (cards == null)
      {

        throw new ArgumentNullException("Cards can't be null.");

      }

      if (prices == null)
      {

        throw new ArgumentNullException("Prices can't be null.");

      }

      if (ore == null)
      {

        throw new ArgumentNullException("Ore can't be null.");

      }

      this.cards = cards;

      this.singles = prices;

      this.ore = ore;

    }

    void assertOpen()
    {

      if (!IsOpen)
      {

        throw new InvalidOperationException("Not open.");

      }

    }

    void assertNotOpen()
    {

      if (IsOpen)
      {

        throw new InvalidOperationException("Already open.");

      }

    }

    /// <summary>
    /// The pane must already be open, and the selection is cleared before IsOpen drops to false.
    /// </summary>
    public void Close()
    {

      assertOpen();

      clear();

      IsOpen = false;

    }

    DataComposition selectedCard;

    public void Open(DataComposition card)
    {

      assertNotOpen();

      if (card == null)
      {

        throw new ArgumentNullException("Card can't be null.");

      }

      // Throws if the card is not in the list, so the pane is never opened on a card it cannot
      // step from.
      Int32 index = getIndexOrThrow(card);

      selectCard(card, index);

      IsOpen = true;

    }

    public void Decrement()
    {

      if (!AllowDecrement)
      {

        throw new InvalidOperationException("Decrement not allowed.");

      }

      stepSelection(-1);

    }

    public void Increment()
    {

      if (!AllowIncrement)
      {

        throw new InvalidOperationException("Increment not allowed.");

      }

      stepSelection(+1);

    }

    /// <summary>
    /// The index is looked up again instead of being stored, so the step is relative to the card's
    /// current position. For example, with three items and the selection at index 1, Increment
    /// selects index 2.
    /// </summary>
    void stepSelection(Int32 step)
    {

      assertOpen();

      Int32 index = getIndexOrThrow(selectedCard);

      index += step;

      selectCard(cards.Items[index], index);

    }

    Int32 getIndexOrThrow(DataComposition card)
    {

      Int32 index = cards.Items.IndexOf(card);

      if (index < 0)
      {

        throw new InvalidOperationException("Card is not in list.");

      }

      return index;

    }

    /// <summary>
    /// Does nothing when no card is selected, which avoids a needless dirty mark.
    /// </summary>
    void clear()
    {

      if (selectedCard != null)
      {

        selectedCard = null;

        Hangers = null;

        Stack = null;

        AllowDecrement = false;

        AllowIncrement = false;

        allowOK = false;

        Price = 0;

        Mode = Modes.View;

        markDirty();

      }

    }

    void selectCard(DataComposition card, Int32 index)
    {

      if (selectedCard != card)
      {

        selectedCard = card;

        Stack = card.GetOne<hydra.deckeditor.ArchetypeStack>();

        Hangers = (DataComposition)Stack.Archetype;

        // With five items, index 0 allows only increment, index 4 allows only decrement, and a
        // single item allows neither.
        AllowDecrement = index > 0;

        AllowIncrement = index < (cards.Items.Count - 1);

        // Summonable cards are forged at the buy price, and cards in Extras are melted at the sell
        // price. A card listed in both is treated as forgeable, because Summonable is checked
        // first.
        if (singles.Summonable.ContainsKey(Stack.Archetype.ArchetypeID))
        {

          Mode  = Modes.Forge;

          Price = singles.GetBuyPrice(Stack.Archetype);

        }
        else if (singles.Extras.ContainsKey(Stack.Archetype.ArchetypeID))
        {

          Mode  = Modes.Melt;

          Price = singles.GetSellPrice(Stack.Archetype);

        }
        else
        {

          Mode  = Modes.View;

          Price = 0;

        }

        updateOKButton();

        markDirty();

      }

    }

    UInt64 cachedOKButton = 0;

    void updateOKButton()
    {

      // The key combines both versions, so a change in either one triggers recomputation. For
      // example, with Price 30 and ore 25, OK stays off; once ore rises to 40, its version changes
      // and OK turns on.
      UInt64 version = base.Version + ore.Version;

      if (cachedOKButton != version)
      {

        cachedOKButton = version;

        if (Stack == null || Mode == Modes.View)
        {

          allowOK = false;

        }
        else if (Mode == Modes.Melt)
        {

          // Melt mode is not checked against the ore amount.
          allowOK = true;

        }
        else
        {

          allowOK = this.Price <= ore.Value;

        }

      }

    }

    /// <summary>
    /// The OK state is refreshed before the version is returned, so a change caused by new ore data
    /// is reflected when observers compare versions.
    /// </summary>
    public override UInt64 Version
    {

      get
      {

        updateOKButton();

        return base.Version;

      }

    }

  }

}
