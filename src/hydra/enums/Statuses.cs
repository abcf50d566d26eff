/*
 * Four status names numbered 0 to 3, Cover first and InBeastForm last.
 */
namespace hydra.enums
{
    public enum Statuses
    {
        Cover,
        Shackle,
        SummonSick,
        InBeastForm
    }
}
