/*
 * Shows or hides a child object by whether the card's type data matches any configured base type
 * and subtype pair, checking again on enable and on each model change.
 */
using UnityEngine;
using System;
using System.Linq;


using hydra.enums;

namespace cardinal.card
{
	public class CardTypeVisibility : VersionedSubscriber<HydraCardTypeData>
	{
		[Serializable]
		public struct TypeSet
		{
			public CardTypes BaseType;
			/// <summary>
			/// A negative value accepts any subtype; otherwise the card's subtypes must contain it.
			/// </summary>
			public Subtypes SubType;
		}

		[SerializeField] private TypeSet[] validTypeSets;

		[SerializeField] private GameObject childObject;

		protected override void onEnable ()
		{
			dirtyUpdate();
		}

		protected override void modelChanged ()
		{
			dirtyUpdate();
		}

		protected override void dirtyUpdate ()
		{
			if (model != null)
			{
				// Without a card type the child object keeps its last state.
				if( model.CardType.HasValue)
				childObject.SetActive( validTypeSets.Any(
					set => model.CardType.Value == set.BaseType && (set.SubType < 0 || model.Subtypes.Contains(set.SubType))));
			}
		}
	}
}
