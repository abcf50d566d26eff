/*
 * Before each check, replaces the feature list with pvefeatures when the adventure mode is Quest,
 * or with pvpfeatures when it is Conquest. In any other mode, the list from the inspector or from
 * the previous check stays as it is. The adventure provider is looked up on first use.
 */
using System.Collections.Generic;

namespace cardinal.src.landing
{
	internal class LockableFeatureKickArena : LockableFeatureKick
	{
		private AdventureProvider adventureProvider;
		
		[UnityEngine.SerializeField]
		private List<string> pvefeatures = new List<string>();
		[UnityEngine.SerializeField]
		private List<string> pvpfeatures = new List<string>();

		private AdventureProvider AdventureProvider
		{
			get
			{
				if (adventureProvider == null)
				{
					adventureProvider = AdventureProvider.Find();
				}
				
				return adventureProvider;
			}
		}
		
		protected override void closeFeature(solnerex.core.switchboard.messages.FeatureIsClosed msg)
		{
			if (AdventureProvider.SelectedMode.Value == cardinal.adventure.AdventureModes.Quest)
			{
				features = pvefeatures;
			}
			else if (AdventureProvider.SelectedMode.Value == cardinal.adventure.AdventureModes.Conquest)
			{
				features = pvpfeatures;
			}
			
			base.closeFeature(msg);
		}
	}
}
