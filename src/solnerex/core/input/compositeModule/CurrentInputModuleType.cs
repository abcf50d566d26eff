using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.input {
namespace compositeModule {


	// get the input module's type as a string. this may be the generic input module,
	// or could be a custom input module.
	public static class InputModuleExtensions {
		/// <summary>
		/// Composite modules report their own identifier, other modules their full type name, and a
		/// null module yields an empty string.
		/// </summary>
		public static string GetModuleType(this BaseInputModule inputModule) {
			if(inputModule == null) {
				return string.Empty;
			}

			var compositeInputModule = inputModule as CompositeInputModule;
			if(compositeInputModule != null) {
				return compositeInputModule.TypeIdentifier;
			}

			return inputModule.GetType().ToString();
		}
	}

	// this component keeps track of what input module is currently being used by
	// EventSystem.current. if that input module changes, the object will increment
	// its version number and clients are notified.
	public class CurrentInputModuleType : UIBehaviour, IVersionedModel {

		private ulong version;
		public ulong Version { get { return version; } }

		private string cachedInputModuleType = string.Empty;
		public string CurrentType { get { return cachedInputModuleType; } }

		/// <summary>
		/// Polled every frame, but the version only moves when the type string changes, so watchers
		/// see one bump per switch.
		/// </summary>
		private void Update() {

			var inputModuleType = EventSystem.current.currentInputModule.GetModuleType();

			if(inputModuleType != cachedInputModuleType) {
				cachedInputModuleType = inputModuleType;
				version++;
			}
		}
	}
}
}
