/// <summary>
/// Something that shows a text.
/// </summary>
public interface ITextRenderer : IHideable, IGameObject
{
	string Text { get; set; }
}
