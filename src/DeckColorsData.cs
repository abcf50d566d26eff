/*
 * Supplies a deck's color set to ColorsData, recomputing it only when the summed version of the
 * optional color attribute and the deck's piles changes. Colors given by the attribute take
 * precedence; without them, colors are gathered from every known archetype in the general pile.
 * attaching must run before updateColors, since it fetches the DeckComponent that the update
 * reads.
 */
using System.Collections.Generic;
using cardinal.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.deck;
using hydra.enums;

public class DeckColorsData : ColorsData {
    private readonly IAttribute<Colors[]> attribute;
    private DeckComponent deck;
    private Archetypes archetypes;
    private readonly HashSet<Colors> newColors = new HashSet<Colors>(ColorComparer.Default);
    private ulong cached;

    public DeckColorsData(IAttribute<Colors[]> attribute) {
        this.attribute = attribute;
    }

    public DeckColorsData() : this(null) { }

    protected override void attaching(DataComposition composition) {
        base.attaching(composition);
        deck = composition.GetOne<DeckComponent>();
    }

    protected override void updateColors() {
        // A missing attribute contributes version 0, so the sum then tracks only the piles.
        ulong version = (this.attribute != null ? this.attribute.Version : 0) + deck.Piles.Version;

        if (this.cached != version) {
            this.cached = version;
            this.newColors.Clear();

            // A non-null attribute value replaces the deck-derived colors entirely, even when its
            // array is empty.
            if (this.attribute != null && this.attribute.Value != null)
                this.newColors.NonAllocatingUnionWith(this.attribute.Value);
            else {
                Pile generalPile;
                if (deck.Piles.TryGetValue("GeneralPile", out generalPile) && generalPile.Count > 0) {
                    if (this.archetypes == null)
                        this.archetypes = Finder.FindOrThrow<Archetypes>();
                    foreach (ArchetypeID id in generalPile.Keys) {
                        ArchetypeComponent archetype;
                        // IDs with no known archetype are skipped, and Colors.Neutral is never added.
                        if (this.archetypes.All.TryGetValue(id, out archetype)) {
                            foreach (Colors color in archetype.GetOne<ColorsData>()) {
                                if (color != Colors.Neutral)
                                    this.newColors.Add(color);
                            }
                        }
                    }
                }
            }

            // newColors is one reused set, cleared above before each refill, so no new set is
            // allocated per update.
            this.colors.Set(this.newColors);
        }
    }
}
