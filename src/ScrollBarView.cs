using UnityEngine;
using solnerex.core.events;

/// <summary>
/// A scroll bar: Size.x is its thickness and Size.y its length; Percent runs from 0 to 1. It is
/// Active while in use, and raises Increment/Decrement for its step arrows.
/// </summary>
public class ScrollBarView : MonoBehaviour {
	[SerializeField]
	private Vector2 _size;
	[SerializeField]
	private Vector2 _minSize;
	private float _percent;
	private bool _active;

	public Vector2 Size {
		get {
			return _size;
		}
		set {
			_size = value;
		}
	}

	/// <summary>
	/// The least size at which the bar still fits its parts.
	/// </summary>
	public Vector2 MinSize {
		get {
			return _minSize;
		}
	}

	public float Percent {
		get {
			return _percent;
		}
		set {
			value = Mathf.Clamp01(value);
			if (_percent != value) {
				_percent = value;
				this.DispatchEvent(new PercentChanged());
			}
		}
	}

	public bool Show {
		get {
			return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive(value);
		}
	}

	public bool Active {
		get {
			return _active;
		}
		protected set {
			if (_active != value) {
				_active = value;
				this.DispatchEvent(new ActiveChanged());
			}
		}
	}

	public class PercentChanged : SOLNEREXEvent {
	}

	public class ActiveChanged : SOLNEREXEvent {
	}

	public class Increment : SOLNEREXEvent {
	}

	public class Decrement : SOLNEREXEvent {
	}
}
