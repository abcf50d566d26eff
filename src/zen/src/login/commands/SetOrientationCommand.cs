/*
 * On mobile only, picks portrait or landscape from the platform id and locks the screen to that
 * orientation, with matching autorotate flags. After one frame it switches to AutoRotation, so the
 * device can then rotate only within the allowed pair. On other platforms it finishes without
 * changes.
 */
using System.Collections;
using UnityEngine;
using solnerex.core.platform;
using solnerex.core.commands;

namespace zen.src.login.commands
{
	public class SetOrientationCommand : Command
	{
		enum Orientation
		{
			Portrait,
			Landscape
		}

		Orientation TargetOrientation = Orientation.Portrait;

		protected override IEnumerator execute()
		{

			if (Application.isMobilePlatform) {

				// Platform ids other than 2 and 1 keep the field's current value, which is
				// Portrait unless an earlier run changed it.
				if (PlatformUtil.CurrentPlatform == 2u)
				{
					TargetOrientation = Orientation.Portrait;
				}
				else if(PlatformUtil.CurrentPlatform == 1u)
				{
					TargetOrientation = Orientation.Landscape;
				}
				Debug.Log ("Starting orientation");

				if (TargetOrientation == Orientation.Portrait) {
					setupPortraitMode ();
				} else if (TargetOrientation == Orientation.Landscape) {
					setupLandscapeMode ();
				}

				Debug.Log ("auto orientation");
				// Waiting a frame lets the forced orientation apply before AutoRotation; the
				// autorotate flags then limit rotation to the chosen axis.
				yield return null;
				Screen.orientation = ScreenOrientation.AutoRotation;
				Debug.Log ("orientation complete");
			}
		}
		
		static void setupPortraitMode()
		{
			Debug.Log ("Setting up portrait");
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			Screen.orientation = ScreenOrientation.Portrait;
		}

		static void setupLandscapeMode()
		{
			Debug.Log ("Setting up landscape");
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Debug.Log (Screen.orientation);
			// In landscape mode the screen is forced to LandscapeLeft, while the flags allow both
			// landscape sides.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}
}
