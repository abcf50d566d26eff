/*
 * Describes an arrow by settable start and end points and a read-only list of points.
 */
using System.Collections.ObjectModel;
using UnityEngine;

namespace proto.match.arrows
{
	public interface IArrowModel
	{
		Vector3 StartPoint { get; set; }
		Vector3 EndPoint { get; set; }
		ReadOnlyCollection<Vector3> Points { get; }
	}
}
