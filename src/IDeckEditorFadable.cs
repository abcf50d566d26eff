/// <summary>
/// Contract for deck editor elements that expose a readable and writable alpha value.
/// </summary>
public interface IDeckEditorFadable
{
	float Alpha { get; set; }
}
