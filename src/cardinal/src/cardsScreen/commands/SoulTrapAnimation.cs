using System.Collections;
using cardinal.src.commerce;
using cardinal.src.ui.commands;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.commands
{
    /// <summary>
    /// Plays the soul trap cutscene for one card trapped at the given gem price and completes
    /// when the player dismisses it.
    /// </summary>
    public class SoulTrapAnimation : Command
    {
        private readonly ArchetypeComponent archetype;
        private readonly int price;

        public SoulTrapAnimation(ArchetypeComponent archetype, int price)
        {
            this.archetype = archetype;
            this.price = price;
        }

        protected override IEnumerator execute()
        {
            var data = new DataComposition(
                new SoulAnimationData(archetype, price),
                new DialogTitleData("soultrap.header"));
            yield return new ShowDialog(cardinal.ui.DeckEditorDialogs.Find().SoulTrapOnePrefab, data);
        }
    }
}
