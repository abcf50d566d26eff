/*
 * Lays out the playmat board tiles plus LastDropped on a grid under this object and sets each
 * tile's display mode. When the tile count grows since the previous pass, it hides reeds near
 * tiles and reframes the tracking camera and drag bounds from the extent of all tiles, weighted
 * towards the last tile processed.
 */
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.util;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using zen.data;
using zen.match;
using zen.match.camera;
using DisplayMode = zen.match.renderer.ModeConfig.DisplayMode;

namespace zen.src.zen.match.pile
{
	public class PondArea :  RenderRequester
	{
		[SerializeField]
		private float centerSpeed = 1;

		public EntityComponent LastDropped;

		ZenMatchData matchData;

		Vector3 offset;

		/// <summary>
		/// Tile count from the previous pass; reed hiding and camera framing only run when the
		/// count rises above it.
		/// </summary>
		int previousCount = 0;
		TargetTrackingCamera TrackingCamera;
	
		[SerializeField, Range(0, 1)]
		private float lastPlayCameraWeight = 0.5f;
		[SerializeField]
		private AnimationCurve zoomCurve = new AnimationCurve(new Keyframe(0, 15), new Keyframe(30, 35));
		[SerializeField]
		private AnimationCurve angleCurve = new AnimationCurve(new Keyframe(0, 30), new Keyframe(30, 60));
		ZenClickAndDrag clickAndDrag;
		[SerializeField]
		private AnimationCurve boundCurve = new AnimationCurve(new Keyframe(25, 30), new Keyframe(60, 60));
		[SerializeField]
		private float minScale = 0;

		[SerializeField]
		private float reedHideDistance = 1;
		[SerializeField]
		private List<Animator> reeds = new List<Animator>();

		/// <summary>
		/// Tile and reed positions compared during the last growth pass, drawn as gizmo lines.
		/// </summary>
		private List<System.Tuple<Vector3, Vector3>> debugStuff = new List<System.Tuple<Vector3, Vector3>>();
		public PondArea() { }

		
		public override int Layer { get { return 24; } }

		protected override void start()
		{
			base.start();
			// The starting position is kept as an offset; its height is used for the camera target.
			offset = transform.position;
			matchData = solnerex.core.Finder.FindOrThrow<ZenMatchData>();
			TrackingCamera = Camera.main.GetComponent<TargetTrackingCamera>();
			clickAndDrag = solnerex.core.Finder.FindOrThrow<ZenClickAndDrag>();


			foreach(Animator reed in reeds)
			{
				// Reed animators stay off until a tile lands near them.
				reed.enabled = false;
			}
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (matchData.Entities != null)
			{
				debugStuff.Clear();
				Bounds bounds = new Bounds(offset, Vector3.one);
				Vector3 scale = Vector3.one;
				Vector3 position = Vector3.zero;

				// LastDropped is appended after the board children via Only(), so when yielded it
				// is the last tile processed.
				int count = matchData.Entities.PlaymatBoard.Children.Concat(LastDropped.Only()).Count();
				foreach (EntityComponent tile in matchData.Entities.PlaymatBoard.Children.Concat(LastDropped.Only()))
				{
					VisibilityConfiguration config = getConfig(cards, tile);
					WaterTileData data = tile.GetOne<WaterTileData>();
					// Grid x maps to local x and grid y to local z, with tiles lying at height 0.
					Vector3 pos = new Vector3(data.Coordinates.x, 0, data.Coordinates.y);
					if (string.IsNullOrEmpty(data.PlatformImage))
					{
						config.GetOne<global::zen.match.renderer.ModeConfig>().Mode = DisplayMode.PondLanterns;
					}
					else
					{
						config.GetOne<global::zen.match.renderer.ModeConfig>().Mode = DisplayMode.PondPlatformLanterns;
					}

					VisibilityConfiguration vis = config.GetOne<VisibilityConfiguration>();
					vis.Show = true;
					vis.Transform = new LocalTransform(pos, Vector3.one, Quaternion.identity)
											.ToGlobal(transform);
					config.GetOne<HierarchyData>().Parent = transform;
					bounds.Encapsulate( new Bounds(vis.Transform.position, vis.Transform.scale));
					// Overwritten per tile, so after the loop these hold the last tile's scale and
					// position.
					scale = vis.Transform.scale;
					position = vis.Transform.position;
					if(previousCount < count)
					{
						foreach(Animator reed in reeds)
						{
							if (reed != null)
							{
								// A reed closer than reedHideDistance gets its animator enabled
								// and Visible cleared.
								if ((Vector3.Distance(pos, reed.transform.localPosition) < reedHideDistance))
								{
									reed.enabled = true;
									reed.SetBool("Visible", false);
								}
								debugStuff.Add(System.Tuple.Create(pos, reed.transform.localPosition));
							}

						}
					}
				}

				if (previousCount < count)
				{
					// Pads the bounds by twice the last tile's scale on each axis.
					bounds.size += scale * 2;
					// At the default weight of 0.5 the target lies halfway between the bounds
					// centre and the last tile; its height is reset to the starting offset.
					Vector3 middle = bounds.center * (1 - lastPlayCameraWeight) + position * lastPlayCameraWeight;
					middle.y = offset.y;
					if (!TrackingCamera.LockToTarget)
					{
						TrackingCamera.Target = middle;
					}
					// Width is scaled by 0.8 before taking the larger extent, e.g. sizes 10 by 6
					// give max(8, 6) = 8 as the curve input.
					float dimension = Mathf.Max(bounds.size.x * 0.8f, bounds.size.z);
					TrackingCamera.Distance = zoomCurve.Evaluate(dimension);
					TrackingCamera.Angle = angleCurve.Evaluate(dimension);
					clickAndDrag.Bounds = boundCurve.Evaluate(dimension);

				}
				// Updated every pass, so a shrinking count only lowers the baseline for the next
				// growth.
				previousCount = count;
			}
		}

		void OnDrawGizmosSelected()
		{
			foreach(System.Tuple<Vector3, Vector3> tuple in debugStuff)
			{
				Gizmos.DrawLine(transform.TransformPoint(tuple.Item1), transform.TransformPoint(tuple.Item2));
			}
		}
	}
}
