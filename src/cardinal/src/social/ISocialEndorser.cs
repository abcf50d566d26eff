/*
 * Gives a yes-or-no approval of social status; the social provider registers endorsers and exposes
 * RejectedByEndorsers.
 */
namespace cardinal.src.social
{
    public interface ISocialEndorser
    {
        bool ApproveSocialStatus();
    }
}
