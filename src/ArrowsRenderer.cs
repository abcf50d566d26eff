/*
 * Keeps one drawn arrow for each card pair in the versioned model set. On each dirty update it
 * disposes and unregisters arrows whose pair has left the set. It then creates arrows for new
 * pairs and registers them with the sibling MatchArrows, which positions them.
 */
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using proto.match.arrows;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(MatchArrows))]
public class ArrowsRenderer : VersionedView<IVersionedSet<KeyValuePair<DataComposition, DataComposition>>>
{
	private MatchArrows matchArrows;
	[SerializeField]
	private ArcArrowTemplate arrowPrefab = null;

	private readonly Dictionary<KeyValuePair<DataComposition, DataComposition>, MatchArrow> arrows =
		new Dictionary<KeyValuePair<DataComposition, DataComposition>, MatchArrow>();

	private void Awake()
	{
		matchArrows = GetComponent<MatchArrows>();
	}

	protected override void dirtyUpdate()
	{
		// ToList snapshots the stale entries so the dictionary can be edited inside the loop.
		foreach( var pair in arrows.Where( pair => !Model.Contains( pair.Key ) ).ToList() )
		{
			matchArrows.Remove( pair );
			pair.Value.Dispose();
			arrows.Remove( pair.Key );
		}
		foreach( var pair in Model )
		{
			if( !arrows.ContainsKey( pair ) )
			{
				var newArrow = MatchArrow.Create( arrowPrefab );
				arrows.Add( pair, newArrow );
				matchArrows.Add( pair, newArrow );
			}
		}
	}
}
