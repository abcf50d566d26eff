using UnityEngine;

using solnerex.core.data.composition;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Content is the wrapper that is presented to the user when the Moz is actually triggered. It will end up with a certain screen area occupied, and will be moved to a certain screen position.
	/// </summary>
	public interface IMozContent : IMozScreenSpaceOccupier, IMozScreenSpacePositionable
	{
		DataComposition TargetData {
			get;
		}

		bool Active {
			get;
		}

		void Activate(DataComposition targetData);
		void Deactivate();
	}

	/// <summary>
	/// Source is an object that has a current screen position since moz is a screen-space thing. The current screen position for sources needs to be able to change instantly.
	/// </summary>
	public interface IMozSource
	{
		ScreenRect GetCurrentScreenRect();
		DataComposition SourceData { get; }
	}

	public interface IMozContentFactory
	{
		/// <summary>
		/// Builds content for a given source; the source supplies SourceData and its screen rect.
		/// </summary>
		IMozContent GetMozContentInstanceForSource(IMozSource mozSource);
	}

	public interface IMozEventHandler
	{
		void OnMozStarted(IMozSource source);
		/// <summary>
		/// Paired with OnMozStarted for the same source.
		/// </summary>
		void OnMozStopped(IMozSource source);
	}

	public interface IMozContentPositionOffsetSource
	{
		/// <summary>
		/// ref parameter: implementations adjust the position in place rather than returning a new
		/// one.
		/// </summary>
		void OffsetContentScreenPosition(IMozContent mozContent, IMozSource source, ref Vector2 contentScreenPosition);
	}
}
