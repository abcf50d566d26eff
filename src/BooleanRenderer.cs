using UnityEngine;

/// <summary>
/// Shows a true/false value, or its own default when there is none to show.
/// </summary>
public abstract class BooleanRenderer : MonoBehaviour
{
	public abstract void Render(bool value);

	public abstract void RenderDefault();
}
