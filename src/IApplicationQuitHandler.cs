/// <summary>
/// Told when the application starts to quit, before objects are torn down.
/// </summary>
public interface IApplicationQuitHandler
{
	void HandleApplicationQuit();
}
