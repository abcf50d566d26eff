/*
 * Sets the card animator's booleans from the highlights listed on the card's archetype. The game
 * text highlight drives one of two parameters, chosen by whether the text needs the large layout.
 * Every other highlight except NONE sets a parameter named after its enum value.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.archetypes.cardChanges;
using cardinal.src.card;
using cardinal.src.ui;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.ui.moz.implementations;
using hydra.attributes;
using UnityEngine;

namespace cardinal.src.commerce {
	public class UpdatedCardRenderer : AnimatedContentRenderer {
		public UpdatedCardRenderer() {

		}

		protected override IEnumerator configureContent(GameObject content, DataComposition data) {
			ArchetypeComponent arch = data.GetOne<ArchetypeComponent>();

			content.AddComponent<MozProviderSourceMarkup>();

			SplitSizeTextRender gameText = null;

			// The child text renderer may not exist yet, so each failed lookup yields a frame and
			// tries again; if it never appears, the coroutine never finishes.
			while(gameText == null) {
				gameText = content.GetComponentInChildren<SplitSizeTextRender>(false);
				if(gameText == null) {
					yield return null;
				}
			}
			bool gameTextIsLarge = gameText.TextRequiresLarge(arch.GetOne<CardGameText>().GameText);
			
			HashSet<Highlights> activeHighlights = new HashSet<Highlights>();

			IAttribute<List<Highlights>> attr = arch.GetAttribute(HydraAttributes.HighlightList);

			// A null highlight list leaves the set empty, which turns every highlight parameter
			// off.
			if (attr.Value != null) {
				activeHighlights.UnionWith(attr.Value);
			}

			// The loop covers every enum value, not just the active ones, so parameters for
			// highlights missing from the list are reset to false.
			foreach(Highlights hl in EnumUtil.Values<Highlights>()) {
				bool active = activeHighlights.Contains(hl);

				switch(hl) {
					case Highlights.GameText:
						animator.SetBool("GameText", active && !gameTextIsLarge);
						animator.SetBool("GameTextLarge", active && gameTextIsLarge);
						break;
					case Highlights.NONE:
						break;
					default:
						animator.SetBool(EnumUtil.GetName(hl), active);
						break;
				}
			}
		}

	}
}
