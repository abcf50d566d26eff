/*
 * Shows or hides a pip object whenever the adventure version or the feature-switch version differs
 * from the value stored on this component. In PVE mode the pip shows when the quest has a state
 * other than NONE and the DraftPvE switch is open. In PVP mode it also needs a conquest or chaos
 * state, plus either the draftchaos or the DraftPvP switch open.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.switchboard;
using cardinal.adventure;

namespace cardinal
{
	public class AdventureRunningPip : MonoBehaviour
	{
		private enum AdvMode
		{
			PVE = 0,
			PVP = 1,
		}

		[SerializeField] private AdvMode adventureMode;
		[SerializeField] private GameObject pip;

		private AdventureProvider adventure;
		private FeatureSwitchboard bulwark;
		private ulong adventureVersion;
		private ulong bulwarkVersion;

		private void Start()
		{
			Finder.FindOrThrow(out adventure);
			Finder.FindOrThrow(out bulwark);
		}

		private void Update()
		{
			if (adventureVersion != adventure.Version || bulwarkVersion != bulwark.Version)
			{
				bool show;
				if (adventureMode == AdvMode.PVE)
				{
					show = adventure.Quest.State != AdventureModel.States.NONE && bulwark.GetStatus("DraftPvE").Open;
				}
				else if (adventure.Conquest.State == AdventureModel.States.NONE && adventure.Chaos.State == AdventureModel.States.NONE)
				{
					show = false;
				}
				else
				{
					show = bulwark.GetStatus("draftchaos").Open || bulwark.GetStatus("DraftPvP").Open;
				}
				pip.SetActive(show);
			}
		}
	}
}
