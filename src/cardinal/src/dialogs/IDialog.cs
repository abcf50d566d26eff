/*
 * Dialog game object that is opened with a data composition, can be closed, and exposes its state.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dialogs
{
	public interface IDialog : IGameObject
    {
        void Open(IDataComposition data);
        void Close();
		DialogState State{get;}
    }
}
