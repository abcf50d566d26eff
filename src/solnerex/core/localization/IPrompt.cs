namespace solnerex.core.localization {
	/// <summary>
	/// An object on screen that shows the match's selection prompt text.
	/// </summary>
	public interface IPrompt : IGameObject {
	}
}
