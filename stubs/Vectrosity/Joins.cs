// Stand-in for the Vectrosity plug-in's Joins: how the segments of a continuous line meet.
namespace Vectrosity
{
    public enum Joins
    {
        Weld
    }
}
