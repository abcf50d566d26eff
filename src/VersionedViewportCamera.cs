/// <summary>
/// A viewport camera set up in place by its viewport's skin.
/// </summary>
public class VersionedViewportCamera : ViewportCamera {
}
