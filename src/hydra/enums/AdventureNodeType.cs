/*
 * Node kinds; QuestDefault is zero and the default, then QuestBoss, Conquest.
 */
namespace hydra.enums
{
    public enum AdventureNodeType
    {
        QuestDefault,
        QuestBoss,
        Conquest
    }
}
