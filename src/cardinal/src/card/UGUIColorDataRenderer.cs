/*
 * Sets an animator's left and right colour parameters from a colour set. The first colour goes to
 * both and each later one overwrites the right, so [Intelligence, Agility] gives 2 and 4. An empty
 * set resets both to Neutral. Values are pushed while the object is active and again on enable, so
 * changes made while inactive take effect when it returns.
 */
namespace cardinal.src.card
{
	using cardinal.data;
	using hydra.enums;

	using UnityEngine;

	internal class UGUIColorDataRenderer : VersionedSubscriber<ColorsData>
	{
		[SerializeField]
		private Animator animatorControl;

		private string animationID_ColorLeft = "ColorLeft";
		private string animationID_ColorMonoRight = "ColorMonoRight";

		private Colors color1;
		private Colors color2;

		protected override void dirtyUpdate()
		{
			color1 = Colors.Neutral;
			color2 = Colors.Neutral;

			int idx = 0;
			foreach (Colors colorType in model)
			{
				if (idx == 0)
				{
					color1 = colorType;
					color2 = colorType;
				}
				else if (idx > 0)
				{
					color2 = colorType;
				}

				idx++;
			}

			// While inactive only the fields are updated; onEnable applies them.
			if (isActiveAndEnabled)
			{
				animatorControl.SetInteger(animationID_ColorLeft, getColorID(color1));
				animatorControl.SetInteger(animationID_ColorMonoRight, getColorID(color2));
			}
		}

		protected override void onEnable()
		{
			base.onEnable();

			// The colours reach the animator on enable and whenever they change while enabled.
			animatorControl.SetInteger(animationID_ColorLeft, getColorID(color1));
			animatorControl.SetInteger(animationID_ColorMonoRight, getColorID(color2));
		}

		private int getColorID(Colors color)
		{
			switch (color)
			{
				case Colors.Endurance:
					return 5;
				case Colors.Intelligence:
					return 2;
				case Colors.Agility:
					return 4;
				case Colors.Strength:
					return 1;
				case Colors.Willpower:
					return 3;
				default:
					// Any colour not listed, including Neutral, maps to 6.
					return 6;
			}
		}
	}
}
