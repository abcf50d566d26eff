/*
 * Sells all extras. It first asks about currency overflow for TotalProfit soul gems and stops if
 * that is denied. Otherwise it starts the sale and, without waiting, shows the soul trap dialog
 * with the profit amount. After the dialog completes, if the sale is still running, a spinner is
 * shown until the sale completes and is then closed.
 */
namespace game.commerce.commands
{
    using System.Collections;
    using System.Collections.Generic;
    using cardinal.src.cardsScreen.commands;
    using cardinal.src.commerce;
    using cardinal.src.commerce.commands;
    using cardinal.src.ui.commands;
    using cardinal.ui;
    using solnerex.core;
    using solnerex.core.collection;
    using solnerex.core.commands;
    using solnerex.core.commerce.singles;
    using solnerex.core.data.composition;
    using hydra.enums;
    using hydra.commerce;

    public class MeltAll : Command
    {
        private readonly MeltAllModel model;

        public MeltAll(MeltAllModel model)
        {
            this.model = model;
        }

        protected override IEnumerator execute()
        {
            var overflow = new ConfirmCurrencyOverflow(this.model.TotalProfit, CurrencyNames.SoulGems);
            // The overflow prompt is yielded first, and its Denied flag is checked only after
            // that.
            yield return overflow;

            if (!overflow.Denied)
            {
                CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

                // The sale list is built from GetExtrasSale at this point, and the sale runs while
                // the animation plays.
                var melt = new SellArchetypes(model.GetExtrasSale(), CurrencyNames.SoulGems);
                executor.Execute(melt);

                var animationData = new DataComposition(new DataComponent[]
                    {
                        new SoulAnimationData(null, model.TotalProfit),
                        new DialogTitleData("soultrap.header")
                    });
                var animation = new ShowDialog(cardinal.ui.DeckEditorDialogs.Find().SoulTrapManyPrefab, animationData);
                executor.Execute(animation);
                while (!animation.Completed)
                {
                    yield return null;
                }

                // The spinner appears only when the sale takes longer than the animation.
                if (!melt.Completed)
                {
                    ShowSpinner waiting = new ShowSpinner(0);
                    executor.Execute(waiting);
                    while (!melt.Completed)
                    {
                        yield return null;
                    }
                    waiting.Close();
                }
            }
        }
    }
}
