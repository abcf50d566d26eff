using core.data.JSON;

namespace hydra.campaign.messages.incoming
{
	/// <summary>
	/// One deck's validation result for a scenario, as the server sends it in DecksValidForNode.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class DeckValidationResult
	{
	}
}
