/*
 * List item GameObject carrying writable data, a selection flag and an index.
 */
namespace solnerex.core.layout.itemlist
{
    public interface IListItem : IGameObject
    {
        object Data {get;set;}
        bool Selected {get;set;}
        int Index {get;set;}
    }
}
