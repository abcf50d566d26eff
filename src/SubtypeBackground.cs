/*
 * Shows the background only for cards that have at least one subtype or are spells. It starts
 * hidden in Awake, and a null CardType counts as not a spell.
 */
using UnityEngine;
using hydra.enums;

public class SubtypeBackground : VersionedSubscriber<HydraCardTypeData>
{
	[SerializeField]
	GameObject background;

	void Awake()
	{
		background.SetActive(false);
	}

	protected override void dirtyUpdate()
	{
		bool enable =
			(model.Subtypes.Count > 0 ||
			    ((model.CardType != null)
			    	? (model.CardType == CardTypes.Spell)
			    : false));

		background.SetActive(enable);
	}
}
