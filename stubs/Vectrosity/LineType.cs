// Stand-in for the Vectrosity plug-in's LineType: how a line's points are joined into segments.
namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }
}
