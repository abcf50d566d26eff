/*
 * Declares two marker components: one with no members, and MozModeMarkup, which implements
 * IMozMarkup with a hangersOnly flag that defaults to true.
 */
using UnityEngine;
using UnityEngine.Serialization;
namespace cardinal.src.cardsScreen {
	public class IgnoredByOverlayMozMarkup : MonoBehaviour {
	}
}

namespace cardinal.src.cardsScreen {
	public class MozModeMarkup : MonoBehaviour, IMozMarkup {
		/// <summary>
		/// FormerlySerializedAs keeps values saved under the old field name HangersOnly.
		/// </summary>
		[SerializeField, FormerlySerializedAs("HangersOnly")]
		private bool hangersOnly = true;

		public bool HangersOnly { get { return hangersOnly; } }
	}
}
