/*
 * Node states; Unplayed is zero and the default, then Failed, Complete.
 */
namespace hydra.enums
{
    public enum AdventureNodeState
    {
        Unplayed,
        Failed,
        Complete
    }
}
