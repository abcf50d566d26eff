using solnerex.core;
using cardinal.src.store.data;
using solnerex.core.util.instantiation;
using UnityEngine;

namespace cardinal.src.store {
	public class WebURLSpinner : VersionedSubscriber<WebURLData> {
		ITriggeredInstantiator spinnerCreator;
		GameObject instance;

		public WebURLSpinner() {
		}

		override protected void start() {
			this.spinnerCreator = this.gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator>();
		}

		/// <summary>
		/// A spinner is instantiated once while the page is unloaded and reused on later dirty
		/// updates; it is hidden once loading finishes.
		/// </summary>
		protected override void dirtyUpdate() {
			if(!model.PageLoaded) {
				if(instance == null) {
					instance = spinnerCreator.Instantiate();
				}
				instance.SetActive(true);
			} else if(instance != null) {
				instance.SetActive(false);
			}
		}
	}
}
