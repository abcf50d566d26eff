/*
 * Unity component that, on Awake, fetches the SubscriptionProvider required on the same GameObject
 * and keeps it; the two text fields are assigned in the editor.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.adventure {
	[RequireComponent(typeof(SubscriptionProvider))]
	public class AdventureStore : MonoBehaviour {
		[SerializeField]
		private Text sceneHeader;

		[SerializeField]
		private Text adventureDescription;

		private SubscriptionProvider subscriptionProvider;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(gameObject, out subscriptionProvider);
		}
	}
}
