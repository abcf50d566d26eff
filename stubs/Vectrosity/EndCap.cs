// Stand-in for the Vectrosity plug-in's EndCap: which end of a line a registered cap is drawn at.
namespace Vectrosity
{
    public enum EndCap
    {
        Back
    }
}
