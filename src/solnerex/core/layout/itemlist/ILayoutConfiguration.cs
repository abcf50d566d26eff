/*
 * Contract that refreshes layout settings, maps a data index to a layout index and exposes the
 * ILayout.
 */
namespace solnerex.core.layout.itemlist
{
    public interface ILayoutConfiguration
    {
        void UpdateLayoutConfiguration();
        int GetLayoutIndex(int dataIndex);
        ILayout Layout {get;}
    }
}
