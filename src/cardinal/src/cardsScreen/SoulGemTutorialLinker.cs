/*
 * A card commerce data subscriber holding public TutorialRoot and SoulSummonDoinker references.
 */
namespace cardinal.src.cardsScreen
{
	using cardinal.src.cardsScreen.data;
	using UnityEngine;

	public class SoulGemTutorialLinker : Subscriber<CardCommerceData>
	{
		public Transform TutorialRoot;
		public GameObject SoulSummonDoinker;
	}
}
