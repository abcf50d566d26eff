using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.switchboard
{
	/// <summary>
	/// A button that can't be pressed while the server has its feature switched off.
	/// </summary>
	[RequireComponent(typeof(Selectable))]
	public class DisableFeatureButton : FeatureBehaviour
	{
		protected Selectable button;

		protected override void start()
		{
			button = GameObjectUtil.GetComponentOrThrow<Selectable>(gameObject);
		}

		protected override void dirtyUpdate()
		{
			button.interactable = !Bulwarked;
		}
	}
}
