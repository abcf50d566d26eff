/*
 * Shows the hint object only when the spell-area targeting indicator is on, the dragged card is an
 * enchantment, and the model's mouse-over state matches forMouseOver. A model change only records
 * that match and sets a dirty flag, and update does the check.
 */
using cardinal.match.selection;
using solnerex.core;
using UnityEngine;
using hydra.enums;

namespace cardinal.src.match.selection
{
	public class SupportHint : VersionedSubscriber<MatchIndicatorData>
	{
		[SerializeField]
		GameObject hint;

		[SerializeField]
		bool forMouseOver;

		HydraSelectionControl selection;
		bool isOver;
		bool dirty;

		void Awake()
		{
			selection = Finder.FindOrThrow<HydraSelectionControl>();
			this.hint.SetActive(false);
		}

		protected override void dirtyUpdate()
		{
			// isOver is true when the two states agree, so with forMouseOver off the hint shows
			// when the mouse is not over.
			this.isOver = this.forMouseOver == this.model.IsMousedOver;
			this.dirty = true;
		}

		protected override void update()
		{
			base.update();

			var targeting = this.selection.Indicators.TargetSpellArea();
			if (this.dirty || targeting)
			{
				this.dirty = false;

				var attachment = false;
				if( this.selection.DraggedCard != null )
				{
					var type = this.selection.DraggedCard.GetOne<HydraCardTypeData>().CardType;
					attachment = (type.HasValue && type.Value == CardTypes.Enchantment);
				}

				this.hint.SetActive(targeting && attachment && this.isOver);
			}
		}
	}
}
