using solnerex.core.layout.itemlist;

/// <summary>
/// An item renderer of a list whose data type is not known to the caller: clicks find it on the
/// hit objects and hand its Data, Selected and Index on untyped.
/// </summary>
public interface IHydraItemRenderer : IListItem {
}
