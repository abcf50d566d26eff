/// <summary>
/// An element whose size can be set.
/// </summary>
public interface IDWDSizableElement : IDWDElement
{
	new UnityEngine.Vector3 Size { get; set; }
}
