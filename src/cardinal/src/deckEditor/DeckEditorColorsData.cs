/*
 * Rebuilds the deck's color set from the editor's archetype stacks, but only when the stacks'
 * version differs from the one last seen.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor;
using hydra.enums;
using cardinal.data;

namespace cardinal.src.deckEditor
{
    public class DeckEditorColorsData : ColorsData
    {
        private readonly ArchetypeStacks stacks;
        private ulong cached;

        public DeckEditorColorsData(ArchetypeStacks stacks)
        {
            this.stacks = stacks;
        }

        protected override void updateColors()
        {
            // cached starts at zero, so the first call rebuilds unless the stacks report version
            // zero.
            if (cached != stacks.Version)
            {
                cached = stacks.Version;

                colors.Clear();
                foreach (ArchetypeStack stack in stacks.Stacks)
                {
                    // Stacks with zero copies are skipped, so removed cards stop adding their
                    // colors.
                    if (stack.Count > 0)
                    {
                        ColorsData colorData = stack.Archetype.GetOne<ColorsData>();
                        foreach (Colors color in colorData)
                        {
                            // Neutral is left out, so a deck of only neutral cards has no colors.
                            if (color != Colors.Neutral)
                            {
                                colors.Add(color);
                            }
                        }
                    }
                }
            }
        }
    }
}
