using solnerex.core.data.composition;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// A piece of data which representation can be activated under the
	/// Moz dynamic view concept.
	/// </summary>
	public interface IMozContent : IMozScreenSpaceOccupier, IMozScreenSpacePositionable
	{
		/// <summary>
		/// The data associated with the current activation state of the content, or null if it is not active.
		/// </summary>
		DataComposition TargetData { get; }

		/// <summary>
		/// Property indicating whether or not content is "active":  whether its data is being shown.
		/// </summary>
		bool Active { get; }

		/// <summary>
		/// Request content to activate showing data.
		/// </summary>
		/// <param name="targetData"></param>
		void Activate(DataComposition targetData);
        
		/// <summary>
		/// Request content to deactivate and cease showing data.
		/// </summary>
		void Deactivate();
	}

	/// <summary>
	/// Maps a source to the content instance that shows its data. A valid source is expected to
	/// carry non-null SourceData.
	/// </summary>
	public interface IMozContentFactory
	{
		IMozContent GetMozContentInstanceForSource(IMozSource mozSource);
	}
}
