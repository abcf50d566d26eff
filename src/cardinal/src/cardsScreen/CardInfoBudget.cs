/*
 * Shows the commerce model's budget as a localized number in the Text on the same object. start
 * looks up the label and the locale provider and throws if either is missing, and dirtyUpdate then
 * rewrites the text from model.Budget.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.cardsScreen.data;
using hydra.deckeditor;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.archetypes;
using cardinal.src.cardsScreen.commands;
using cardinal.src.ui.commands;
using solnerex.core.deck.commands;
using solnerex.core.collection;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.localization;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Text))]
    public class CardInfoBudget : VersionedSubscriber<CardCommerceData>
    {
        Text label;
        LocaleProvider localeProvider;

        protected override void start ()
        {
            base.start();
            GameObjectUtil.GetComponentOrThrow(this, out label);
            Finder.FindOrThrow(out localeProvider);
        }

        protected override void dirtyUpdate ()
        {
            label.text = localeProvider.LocalizeNumberFormat(model.Budget);
        }
    }
}
