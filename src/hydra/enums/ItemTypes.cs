/*
 * Four item kinds numbered 0 to 3, from Campaign to XP.
 */
namespace hydra.enums
{
    public enum ItemTypes
    {
        Campaign,
        Currency,
        Upgrade,
        XP
    }
}
