/*
 * Story node kinds: game, signpost, cinematic and aftermath.
 */
namespace cardinal.src.stories.messages
{
	public enum NodeKind
	{
		Game,
		Signpost,
		Cinematic,
		Aftermath
	}
}
