/*
 * Shows the model's NumberOfPetals attribute as text, colored by the owning player's Color, and
 * swaps the card mesh's second material for a copy of the petals material that matches the count.
 * Nothing changes until the entity is introduced. The material copies taken from the mesh renderer
 * at start are destroyed along with the component.
 */
using solnerex.core;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using zen.src.zen.match;
using zen.data;
using zen.attributes;

namespace zen.src.match.monobehaviours.renderers {
	public class NumberOfPetalsRenderer : VersionedSubscriber<EntityComponent> {
        private MatchData matchData;

        private Material[] materials;

		[SerializeField]
		private Color[] colors;

        [SerializeField]
        private Text text;

		[SerializeField]
		private MeshRenderer cardMeshRenderer;

		[SerializeField]
		private Material[] petals;

        protected override void start() {
            base.start();
            matchData = Finder.FindOrThrow<LotusMatchData>();

            // Reading materials gives this renderer its own material instances, which onDestroy
            // frees.
            materials = cardMeshRenderer.materials;
        }

        protected override void onDestroy() {
			foreach (Material m in materials)
			{
				Destroy(m);
			}
        }

		protected override void dirtyUpdate() {
			var numberOfPetals = Model.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value ?? 0;

            if (!Model.Introduced)
            {
                return;
            }

            if (Model.OwningPlayerID != null) {
				var player = (int)matchData.Entities.PlayersByAccountID[Model.OwningPlayerID].GetOne<PlayerData>().Color;

				text.color = colors[player];
            }

            text.text = numberOfPetals.ToString();


			// The previous copy in slot 1 is destroyed before it is replaced, and the array is
			// assigned back because edits to the array read from materials do not reach the
			// renderer.
			Destroy(materials[1]);
			// petals is indexed by count minus 3, so the count must be from 3 to petals.Length +
			// 2; for example, 4 petals selects petals[1].
			materials[1] = Instantiate(petals[numberOfPetals-3]);
            cardMeshRenderer.materials = materials;

		}
	}
}
