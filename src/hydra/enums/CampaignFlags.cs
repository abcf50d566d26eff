/*
 * Sequential values 0 to 6, not powers of two, so members cannot be combined bitwise.
 */
namespace hydra.enums
{
    public enum CampaignFlags
    {
        FunnelEnd,
        CampaignEnd,
        MustHaveCompletedDeckModTutorial,
        MustHaveCompletedNewDeckTutorial,
        IsFunnel,
        Hidden,
        Invalid
    }
}
