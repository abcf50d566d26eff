/*
 * Reports whether this source currently has a drag in progress.
 */
namespace cardinal.match.drag
{
	public interface IDragSource
	{
		bool IsDragging { get; }
	}
}
