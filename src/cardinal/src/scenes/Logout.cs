/*
 * Endorser and empty request type for logging out.
 */
namespace cardinal.src.scenes
{
  using solnerex.core.endorsement;

  class LogoutEndorser : SubscribableEndorser<LogoutRequest>
  {
  }

  public class LogoutRequest : Request
  {
  }
}
