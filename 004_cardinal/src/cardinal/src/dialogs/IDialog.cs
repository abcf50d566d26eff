using solnerex.core.data.composition;
using solnerex.core.data.gob;
using solnerex.core.hydra;

namespace cardinal.src.dialogs
{
	/// <summary>
	/// Dialog opened with a data composition. State reports where it is in its lifecycle.
	/// </summary>
	public interface IDialog : IGameObject
    {
        void Open(IDataComposition data);
        void Close();
		DialogState State{get;}
    }
}
