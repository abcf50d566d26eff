/*
 * Makes a button open the URL from its URLData model. The button stays non-interactable until the
 * first model arrives, so a click is never handled without a model.
 */
using cardinal.src.crossMarketing.data;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.crossMarketing.render {
	[RequireComponent(typeof(Button))]
	public class URLButtonSubscriber : Subscriber<URLData> {
		private Button button;

		public URLButtonSubscriber() {
		}

		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out button);
			button.interactable = false;
			button.onClick.AddListener(handleClick);
		}

		protected override void modelChanged() {
			base.modelChanged();
			button.interactable = true;
		}

		void handleClick() {
			UnityEngine.Application.OpenURL(model.URL);
		}
	}
}
