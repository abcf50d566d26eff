using cardinal;
using cardinal.preferences;
using cardinal.store.data;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine;

namespace cardinal.store.ui
{
	/// <summary>
	/// Drives the FirstTimeGuide animator flag for the set filter. It turns on when the model has
	/// more than one set and the ShowStoreSetFilterTutorial preference is true, and Acknowledge
	/// clears both.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class PackSetDropdownTutorial : Subscriber<ProductSelectData>
	{
		private const string Param = "FirstTimeGuide";
		private Animator animator;
		private BoolServerSettingDefinition pref;

		private void Awake()
		{
			pref = Prefs.ShowStoreSetFilterTutorial;
			GameObjectUtil.GetComponentOrThrow(this, out animator);
			animator.SetBool(Param, false);
		}

		protected override void modelChanged()
		{
			animator.SetBool(Param, model.Sets.Count > 1 && pref);
		}

		public void Acknowledge()
		{
			// Calls made after the tutorial was acknowledged do nothing.
			if (pref)
			{
				pref.Set(false);
				animator.SetBool(Param, false);
			}
		}
	}
}
