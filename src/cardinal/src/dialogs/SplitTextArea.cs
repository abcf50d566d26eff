/*
 * Shows a list of strings as one Text child per string, reusing the children it already has. Extra
 * children are destroyed, and missing ones are cloned from the prefab.
 */
using System.Collections.Generic;
using solnerex.core.logging;
using solnerex.core.util;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs {
	public class SplitTextArea : MonoBehaviour {

		[SerializeField]private Text textPrefab;
		private List<Text> children = new List<Text>();

		/// <summary>
		/// With 5 children and 3 strings, children 3 and 4 are destroyed and removed from the list.
		/// With 2 children and 3 strings, one clone is added. An empty list removes every child.
		/// </summary>
		public void SetText(IList<string> data) {
			// Destroy any extra data
			for (int i = data.Count; i < children.Count; i++) {
				Destroy(children[i].gameObject);
			}
			if (children.Count > data.Count) {
				children.RemoveRange(data.Count, children.Count - data.Count);
			}
			// add any needed text components
			while (children.Count < data.Count) {
				var t = GameObjectUtil.Instantiate(textPrefab, transform);
				// Clones are activated so they show even if the prefab object is inactive.
				t.gameObject.SetActive(true);
				children.Add(t);
			}
			// update text
			for (int i = 0; i < data.Count; i++) {
				children[i].text = data[i];
			}
		}

	}
}
