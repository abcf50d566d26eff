/*
 * Handles a screen resize in two parts: an enumerator step before the resize and a plain call
 * after it.
 */
using System.Collections;
using UnityEngine;

namespace solnerex.core.video
{
	public interface IScreenResizeHandler
	{
		IEnumerator PreScreenResize();

		void PostScreenResize();
	}
}
