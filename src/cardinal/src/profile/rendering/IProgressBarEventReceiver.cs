/*
 * Notified when a progress bar becomes full; the experience info argument defaults to null.
 */
namespace cardinal.src.profile.rendering
{
	public interface IProgressBarEventReceiver
	{
		void ProgressFull (ExperienceInfo newExperienceInfo = null);
	}
}
