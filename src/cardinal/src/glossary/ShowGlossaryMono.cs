/*
 * Exposes a public method that runs the ShowGlossary command.
 */
using solnerex.core.commands;

using UnityEngine;

namespace cardinal.src.glossary {
	public class ShowGlossaryMono : MonoBehaviour {
		public void ShowGlossary() {
			new ShowGlossary().Execute();
		}
	}
}
