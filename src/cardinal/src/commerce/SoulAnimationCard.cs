/*
 * Holds one card archetype and a gem amount, and renders them through two subscribers.
 * SoulAnimationCard shows a card back when no archetype is set, and otherwise shows a card bound
 * to the archetype's composition. Each of these views is instantiated on first need, then toggled
 * active. SoulAnimationGemCount shows the gem amount with a plus sign when positive, without an
 * added sign when negative, and blank when zero.
 */
using cardinal.src.localization;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.commerce
{
	public class SoulAnimationData : DataComponent
	{
		/// <summary>
		/// A null archetype makes SoulAnimationCard show the card back.
		/// </summary>
		public readonly ArchetypeComponent Archetype;
		public readonly int Gems;

		public SoulAnimationData(ArchetypeComponent archetype, int gems)
		{
			Archetype = archetype;
			Gems = gems;
		}
	}

	public class SoulAnimationCard : Subscriber<SoulAnimationData>
	{
		[SerializeField] private SubscriptionProvider cardPrefab;
		[SerializeField] private GameObject cardBackPrefab;
		/// <summary>
		/// Created lazily and reused. Switching between card and back hides the other instance
		/// instead of destroying it.
		/// </summary>
		private SubscriptionProvider card;
		private GameObject cardBack;

		protected override void modelChanged()
		{
			base.modelChanged();
			if (model.Archetype == null)
			{
				if (card != null)
				{
					card.gameObject.SetActive(false);
				}
				if (cardBack == null)
				{
					cardBack = GameObjectUtil.Instantiate(cardBackPrefab, transform);
				}
				else
				{
					cardBack.SetActive(true);
				}
			}
			else
			{
				if (cardBack != null)
				{
					cardBack.SetActive(false);
				}
				if (card == null)
				{
					card = GameObjectUtil.Instantiate(cardPrefab, transform);
				}
				else
				{
					card.gameObject.SetActive(true);
				}
				// Rebinds on every change, including when an existing instance was only
				// reactivated.
				card.Data = model.Archetype.Composition;
			}
		}
	}

	public class SoulAnimationGemCount : Subscriber<SoulAnimationData>
	{
		[SerializeField] private UnityEngine.UI.Text label;

		private void Awake()
		{
			label.text = string.Empty;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			// Looked up again on each change rather than cached.
			var localeProvider = Finder.FindOrThrow<LocaleProvider>();
			if (model.Gems > 0)
			{
				label.text = "+" + localeProvider.LocalizeNumberFormat(model.Gems);
			}
			else if (model.Gems < 0)
			{
				label.text = localeProvider.LocalizeNumberFormat(model.Gems);
			}
			else
			{
				label.text = string.Empty;
			}
		}
	}
}
