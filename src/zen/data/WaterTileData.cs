/*
 * Exposes a water tile's placement and look from match attributes, with a default for each unset
 * value. Orientation and Coordinates can be overridden locally. An override holds only while
 * Version still equals the value recorded when it was set, so any later change to the counted
 * attributes or to the base version brings back the attribute values.
 */
using System;
using System.Linq;

using solnerex.core.data.composition;
using solnerex.core.attributes;

using zen.attributes;
using zen.enums;

namespace zen.data
{
	public class WaterTileData: VersionedDataComponent
	{
		ReadOnlyAttribute<int?> orientation;
		ReadOnlyAttribute<Coordinates> coords;
		ReadOnlyAttribute<int?> slotPosition;
		ReadOnlyAttribute<Colors[]> colorList;
		ReadOnlyAttribute<string> platformImage;
		ReadOnlyAttribute<int?> pavilionPlayerOrientation;
		
		public WaterTileData(ReadOnlyAttributes attributes)
		{
			coords = attributes.GetAttribute<Coordinates>(ZenAttributes.Coordinates);
			orientation = attributes.GetAttribute<int?>(ZenAttributes.Orientation);
			slotPosition = attributes.GetAttribute<int?>(ZenAttributes.SlotPosition);
			colorList = attributes.GetAttribute<Colors[]>(ZenAttributes.ColorList);
			platformImage = attributes.GetAttribute<string>(ZenAttributes.PlatformImage);
			pavilionPlayerOrientation = attributes.GetAttribute<int?>(ZenAttributes.PavilionPlayerOrientation);
		}

		int orientationOverride = 0;
		Coordinates coordinateOverride = null;
		ulong overrideVersion = 0;
		/// <summary>
		/// Unset orientation reads as 0.
		/// </summary>
		public int Orientation{get{return (overrideVersion == Version ? orientationOverride : (orientation.Value != null ? (int) orientation.Value : 0));}}
		/// <summary>
		/// Unset coordinates read as a new (0, 0) instance on each call.
		/// </summary>
		public Coordinates Coordinates{get{return overrideVersion == Version ? coordinateOverride : (coords.Value != null ? coords.Value : new Coordinates(){x = 0,y = 0});}}

		public void Override(int orientation, Coordinates coordinates)
		{
			// markDirty runs first, so the Version recorded next is the one in force after the
			// change has been flagged.
			markDirty();
			overrideVersion = Version;
			coordinateOverride = coordinates;
			orientationOverride = orientation;
		}

		public int SlotPosition{get{return (slotPosition.Value != null ? (int) slotPosition.Value : 0);}}
		public Colors[] Colors{get{return colorList.Value;}}
		public string PlatformImage{get{return platformImage.Value;}}
		/// <summary>
		/// Unset pavilion player orientation reads as -1.
		/// </summary>
		public int PavilionPlayerOrientation{get { return (pavilionPlayerOrientation.Value != null ? (int) pavilionPlayerOrientation.Value : -1); }}

		public override string ToString ()
		{
			// Tiles without coordinates or colours print only their kind.
			if (Coordinates != null && Colors != null)
				return "WaterTile x" + Coordinates.x + " y" + Coordinates.y + " ppo" + pavilionPlayerOrientation.Value + " o" + Orientation + " c: " + string.Join(", ", Colors.Select(a => a.ToString()).ToArray());
			return "WaterTile";
		}

		/// <summary>
		/// Sums the base version with five attribute versions; a rise in any of them ends an active
		/// override.
		/// </summary>
		public override ulong Version {get { return base.Version + orientation.Version + slotPosition.Version + coords.Version + colorList.Version+ pavilionPlayerOrientation.Version; } }
	}
}
