/*
 * Markup that tags a deck-editor source with the stack type the controller uses to pick a handler.
 */
using solnerex.core.ui.moz.implementations;
using UnityEngine;

namespace cardinal.src.ui.moz
{
	public class MozDeckEditorStackMarkup : MozProviderSourceMarkup
	{
		[SerializeField]
		private StackType stackType;

		public StackType StackType { get { return stackType; } }
	}
}
