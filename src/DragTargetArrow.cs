using UnityEngine;
using solnerex.core.match;

/// <summary>
/// The arrow from a chosen source to the pointer while its target is picked. Its object is
/// shown only while aiming.
/// </summary>
public class DragTargetArrow : MonoBehaviour
{
	public EntityComponent Source { get; private set; }

	/// <summary>
	/// The screen position the arrow points at.
	/// </summary>
	public Vector2 Target { get; private set; }

	public void Show(EntityComponent source, Vector2 target)
	{
		Source = source;
		Target = target;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		Source = null;
		gameObject.SetActive(false);
	}
}
