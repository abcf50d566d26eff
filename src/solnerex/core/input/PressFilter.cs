using UnityEngine;

namespace solnerex.core.input
{
	/// <summary>
	/// A test on a press, put on an object so handlers there act only on the presses it matches.
	/// </summary>
	public abstract class PressFilter : MonoBehaviour
	{
		public abstract bool Matches(Press item);
	}
}
