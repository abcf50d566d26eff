/*
 * Describes an arrow as an arc between two points and samples it into a point list. Every property
 * setter marks the model dirty. Points rebuilds the list only when Version has moved since the
 * last build, and it returns the same read-only wrapper each time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections.ObjectModel;

namespace proto.match.arrows
{
	public class ArcArrowModel : VersionedModel, IArrowModel
	{
		private readonly VersionedProperty<Vector3> _StartPoint;
		private readonly VersionedProperty<Vector3> _EndPoint;
		private readonly VersionedProperty<float> _CurveHeight;
		private readonly VersionedProperty<int> _Width;
		private readonly VersionedProperty<int> _PointCount;
		private ulong cachedPoints = 0;
		private readonly List<Vector3> points = new List<Vector3>();
		private readonly ReadOnlyCollection<Vector3> _Points;

		public ArcArrowModel()
		{
			_StartPoint = new VersionedProperty<Vector3>( markDirty );
			_EndPoint = new VersionedProperty<Vector3>( markDirty );
			_CurveHeight = new VersionedProperty<float>( markDirty );
			// Width starts at 1 and PointCount at 2, the same minimums their setters enforce.
			_Width = new VersionedProperty<int>( markDirty, 1 );
			_PointCount = new VersionedProperty<int>( markDirty, 2 );

			_Points = new ReadOnlyCollection<Vector3>( points );
		}

		public Vector3 StartPoint
		{
			get { return _StartPoint.Value; }
			set { _StartPoint.Value = value; }
		}

		public Vector3 EndPoint
		{
			get { return _EndPoint.Value; }
			set { _EndPoint.Value = value; }
		}

		public float CurveHeight
		{
			get { return _CurveHeight.Value; }
			set { _CurveHeight.Value = value; }
		}

		public int Width
		{
			get { return _Width.Value; }
			set { _Width.Value = Mathf.Max( 1, value ); }
		}

		public int PointCount
		{
			get { return _PointCount.Value; }
			set { _PointCount.Value = Mathf.Max( 2, value ); }
		}

		public ReadOnlyCollection<Vector3> Points
		{
			get
			{
				if( cachedPoints != Version )
				{
					cachedPoints = Version;

					Vector3 dir = EndPoint - StartPoint;
					var totalMag = dir.magnitude;
					dir.Normalize();
					points.Clear();
					points.Add( StartPoint );
					var intervals = PointCount - 1;
					var xStep = 1f / intervals;
					var magStep = totalMag / intervals;
					// Interior samples lie evenly along the straight line and are lifted in world
					// Y by a parabola that is 0 at both ends and CurveHeight at the middle. For
					// example, PointCount 5 gives y of 0.25, 0.5 and 0.75, which yield heights of
					// 0.75, 1 and 0.75 times CurveHeight.
					for( int i = 1; i < intervals; ++i )
					{
						var y = xStep * i;
						var midHeight = -Mathf.Pow( 2 * y - 1, 2 ) + 1;
						midHeight *= CurveHeight;
						var p = StartPoint + dir * ( magStep * i );
						p += new Vector3( 0, midHeight, 0 );
						points.Add( p );
					}
					points.Add( EndPoint );
				}

				return _Points;
			}
		}

	}
}
