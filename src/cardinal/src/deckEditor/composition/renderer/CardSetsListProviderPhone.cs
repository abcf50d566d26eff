/*
 * Rebuilds the card-set filter list whenever the CardSetFilter model changes. For each set index
 * it creates a FilteredCardSetData and composes it with a localized name and an icon. Both keys
 * come from the serialized format strings: with the defaults, index 3 gives "set.3.name" and
 * "set.3.icon". The items are then generated under this transform, and GetPrefab ignores the
 * datum, so every item uses the same view prefab.
 */
using cardinal.cards.data;
using cardinal.src.deckEditor.composition.components;
using cardinal.src.deckEditor.composition.filters;
using cardinal.src.ui;
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra;
using hydra.attributes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.renderer
{
    public class CardSetsListProviderPhone : Subscriber<CardSetFilter>, IPrefabProvider<FilteredCardSetData>
    {
        [SerializeField] private CardSetsFilterView prefab;
        [SerializeField] private string nameFormat = "set.{0}.name";
        [SerializeField] private string imageFormat = "set.{0}.icon";

        public CardSetsListProviderPhone()
        {
        }

        protected override void modelChanged()
        {
            List<FilteredCardSetData> items = new List<FilteredCardSetData>();

            foreach (int setIndex in model.SetList)
            {
                FilteredCardSetData card = new FilteredCardSetData(model, setIndex);
                NameData name = new NameData(HydraAttributes.Name.Factory(new solnerex.core.localization.LocalizableText(String.Format(nameFormat, setIndex))));
                CardImageData cardImage = new CardImageData(HydraAttributes.CardImage.Factory(String.Format(imageFormat, setIndex)));

                // The composition object is not stored; the call is made to group the three
                // components together.
                new DataComposition(card, name, cardImage);
                items.Add(card);
            }

            CardinalListUtil.GenerateItems(items, this, transform);
        }

        public IView<FilteredCardSetData> GetPrefab(FilteredCardSetData datum)
        {
            return prefab;
        }
    }
}
