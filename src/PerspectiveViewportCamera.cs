/// <summary>
/// A viewport camera with a perspective projection, made by ViewportManager.
/// </summary>
public class PerspectiveViewportCamera : ViewportCamera {
}
