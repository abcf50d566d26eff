/*
 * Wraps a two-point Vectrosity line that is drawn as an arrow. Create builds the line from a
 * template's material and width and registers the arrowhead end cap once per template name.
 * SetEndpoints then moves and redraws the line, and Dispose destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace proto.match.arrows
{
	public class MatchArrow : IDisposable
	{
		private readonly VectorLine line;
		private MatchArrow( VectorLine line )
		{
			if( line == null ) throw new ArgumentNullException();
			this.line = line;
		}

		public void SetEndpoints( Vector3 startPoint, Vector3 endPoint )
		{
			line.points3[0] = startPoint;
			line.points3[1] = endPoint;
			line.Draw();
		}

		public void Dispose()
		{
			var destroy = line;
			VectorLine.Destroy( ref destroy );
		}

		/// <summary>
		/// This set is shared by all arrows, so each template name's end cap is registered only
		/// once.
		/// </summary>
		private static HashSet<string> arrowHeads = new HashSet<string>();
		public static MatchArrow Create( ArcArrowTemplate prefab )
		{
			const string LINE_NAME = "Arrow";
            
			var line = new VectorLine(LINE_NAME, new List<Vector3>() {Vector3.zero, Vector3.forward}, prefab.TailMaterial.mainTexture, prefab.Width, LineType.Continuous, Joins.Weld);
			line.material = prefab.TailMaterial;
			if( !arrowHeads.Contains( prefab.name ) )
			{
				arrowHeads.Add( prefab.name );
				VectorLine.SetEndCap( prefab.name, EndCap.Back, -1, (Texture2D) prefab.TailMaterial.mainTexture, prefab.ArrowHead );
			}
			line.endCap = prefab.name;
			line.Draw();
            
			return new MatchArrow( line );
		}
	}
}
