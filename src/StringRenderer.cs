using UnityEngine;

/// <summary>
/// Shows a string, or its own default when there is none to show.
/// </summary>
public abstract class StringRenderer : MonoBehaviour
{
	public abstract void Render(string value);

	public abstract void RenderDefault();
}
