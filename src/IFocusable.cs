using UnityEngine;

/// <summary>
/// An element that FocusManager can give keyboard focus to, ordered by its screen position.
/// </summary>
public interface IFocusable
{
	void SetFocus();

	void ClearFocus();

	Vector3 position { get; }
}
