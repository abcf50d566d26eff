/*
 * Mirrors the string Data property into a Text label, writing it on Awake and whenever Data
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HackyUGUIStringTooltip : MonoBehaviour
{
	[SerializeField]
	Text label = null;

	void Awake() {
		updateLabel();
	}

	string _Data;

	public string Data {
		get {
			return _Data;
		}
		set {
			if(_Data != value) {
				_Data = value;
				updateLabel();
			}
		}
	}

	void updateLabel() {
		label.text = Data;
	}
}
