using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.util;
using UnityEngine;
using UnityEngine.Events;

namespace solnerex.core {
	// custom PropertyAttribute to add to any class member fields we want to be designated as storing an input ID
	public sealed class InputIdAttribute : PropertyAttribute {}

	// custom PropertyAttribute to add to any class member fields we want to be designated as storing a
	// list of input IDs.
	public sealed class InputIdListAttribute : PropertyAttribute {}

	/// <summary>
	/// Serializable so it can be configured in the inspector.
	/// </summary>
	[Serializable]
	public sealed class InputAction {
		[InputId]
		public string InputId = string.Empty;

		[InputIdList]
		public string[] AdditionalInputIds = new string[0];

		public UnityEvent Action;

		/// <summary>
		/// Yields the primary id first, then the additional ones. Duplicates are kept, so a
		/// repeated id registers the action twice.
		/// </summary>
		public IEnumerable<string> InputIds {
			get {
				return InputId.Only().Concat(AdditionalInputIds);
			}
		}
	}
}
