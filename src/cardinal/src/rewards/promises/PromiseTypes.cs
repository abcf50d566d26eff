/*
 * Kinds of promised reward, with NONE as 0 and the others numbered 1 to 4.
 */
namespace cardinal.src.rewards.promises
{
	public enum PromiseTypes
	{
		NONE = 0,
		Card,
		Deck,
		Gold,
        Pack
	}
}
