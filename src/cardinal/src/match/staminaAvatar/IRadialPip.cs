
/*
 * Game object pip that is whole or not, and is set with or without animation.
 */
namespace cardinal.src.match.staminaAvatar
{
	public interface IRadialPip : IGameObject
	{
		bool Whole { get; }
		void Set(bool whole, bool animated);
	}
}
