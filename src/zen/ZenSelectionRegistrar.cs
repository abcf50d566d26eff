/*
 * On Start, swaps this game's node factory into the Selection component that RequireComponent
 * keeps on the same GameObject.
 */
using solnerex.core.match;
using cardinal.src.match.selection;
using solnerex.core;
using UnityEngine;
using solnerex.core.match.selection;



namespace zen
{
	[RequireComponent(typeof(Selection))]
	public class ZenSelectionRegistrar : MonoBehaviour
	{
		public ZenSelectionRegistrar()
		{}

		void Start()
		{
			GetComponent<Selection>().OverrideFactory(new ZenSelectionNodeFactory());
		}
	}
}
