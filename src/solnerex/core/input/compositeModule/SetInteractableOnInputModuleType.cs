/*
 * Enables the required Selectable only while the current input module type, read from the
 * CurrentInputModuleType on the current EventSystem, equals inputModuleType.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solnerex.core {
namespace input {
	namespace compositeModule {
		[RequireComponent(typeof(Selectable))]
		public class SetInteractableOnInputModuleType : VersionedView<CurrentInputModuleType> {
			[SerializeField]
			private string inputModuleType = string.Empty;

			protected override void Start() {
				base.Start();

				Model = EventSystem.current.GetComponentOrThrow<CurrentInputModuleType>();
			}

			protected override void modelChanged() {
				base.modelChanged();

				// An empty inputModuleType matches only while the tracked type is empty, such as
				// when no module is current.
				setInteractable(Model.CurrentType == inputModuleType);
			}

			protected override void dirtyUpdate() {
				setInteractable(Model.CurrentType == inputModuleType);
			}

			private void setInteractable(bool interactable) {
				GetComponent<Selectable>().interactable = interactable;
			}
		}
	}
}
}
