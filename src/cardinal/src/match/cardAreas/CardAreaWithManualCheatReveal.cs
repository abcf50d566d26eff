using solnerex.core;
using solnerex.core.match;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.match.cardAreas
{
	/// <summary>
	/// Card area whose cards stay face down until Reveal is called; cards that are not yet
	/// introduced stay face down even after that.
	/// </summary>
	public class CardAreaWithManualCheatReveal : ListCardArea
	{
		[SerializeField]
		GameObject tooltipSourceChild;

		bool revealed = false;

		protected override LocalTransform mutateTransform(DataComposition card, LocalTransform t)
		{
			var lt = base.mutateTransform(card, t);

			EntityComponent capEntityComp;
			if (!revealed || (card.TryGetOne<EntityComponent>(out capEntityComp) && !capEntityComp.Introduced))
			{
				// flip the card by adding 180 degrees in Z
				lt.rotation = lt.rotation * Quaternion.Euler(Vector3.forward * 180);
			}
			return lt;
		}

		public void Reveal()
		{
			// disable third person tooltip
			var collider = this.gameObject.GetComponent<Collider>();
			if (collider != null)
			{
				// Removing the collider and the tooltip child stops the hidden-card tooltip from
				// showing after the reveal.
				Object.Destroy(collider);
			}

			if(tooltipSourceChild != null){
				Object.Destroy(tooltipSourceChild);
			}

			// Every render pass lays the cards out afresh, so the next pass shows them face up.
			revealed = true;
		}
	}
}
