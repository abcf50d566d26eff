/*
 * Shows the backer object that matches the title model's rarity. Each update activates at most one
 * of the three backers, and a null rarity, applied in Awake, hides all three.
 */
using hydra.enums;
using UnityEngine;

namespace cardinal.src.achievements
{
	public class ProfileTitleBacker : VersionedSubscriber<TitleData>
	{
		[SerializeField] private GameObject commonBacker;
		[SerializeField] private GameObject rareBacker;
		[SerializeField] private GameObject epicBacker;
		
		private void Awake()
		{
			setBacker(null);
		}
		
		private void setBacker(Rarities? rarity)
		{			
			rareBacker.SetActive(rarity.HasValue && rarity.Value == Rarities.Uncommon);
			epicBacker.SetActive(rarity.HasValue && rarity.Value == Rarities.Rare);
			commonBacker.SetActive(rarity.HasValue && rarity.Value == Rarities.Common);
		}

		protected override void dirtyUpdate()
		{
			setBacker(model.Rarity);
		}
	}
}
