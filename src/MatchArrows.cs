/*
 * Holds arrows registered against pairs of cards. On each render update it moves every arrow's
 * endpoints to the current positions of its two cards' configured transforms. It also records the
 * screen size at awake and refreshes it whenever the size changes.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using proto.match.arrows;
using UnityEngine;
using Vectrosity;

public class MatchArrows : RenderRequester
{
	public override int Layer
	{
		get { return (int) MatchCardLayer.Arrows; }
	}

	/// <summary>
	/// Entries are keyed by both the card pair and the arrow instance, so removal needs the same
	/// pair and arrow that were added. Adding the same combination twice keeps only one entry.
	/// </summary>
	private readonly HashSet<KeyValuePair<KeyValuePair<DataComposition, DataComposition>, MatchArrow>> arrows =
		new HashSet<KeyValuePair<KeyValuePair<DataComposition, DataComposition>, MatchArrow>>();
	
	protected override void awake()
	{
		base.awake();
		cachedHeight = Screen.height;
		cachedWidth = Screen.width;
	}

	public void Add( KeyValuePair<DataComposition, DataComposition> pair, MatchArrow arrow )
	{
		arrows.Add( new KeyValuePair<KeyValuePair<DataComposition, DataComposition>, MatchArrow>( pair, arrow ) );
	}

	public void Remove( KeyValuePair<KeyValuePair<DataComposition, DataComposition>, MatchArrow> entry )
	{
		arrows.Remove( entry );
	}

	public void Remove( KeyValuePair<DataComposition, DataComposition> pair, MatchArrow arrow )
	{
		arrows.Remove( new KeyValuePair<KeyValuePair<DataComposition, DataComposition>, MatchArrow>( pair, arrow ) );
	}

	protected override void updateCards( IDictionary<DataComposition, VisibilityConfiguration> cards )
	{
		foreach( var pair in arrows )
		{
			// Both endpoint positions come from the configurations in the current update, so an
			// arrow moves with its cards whenever this update runs.
			var a = getConfig( cards, pair.Key.Key );
			var b = getConfig( cards, pair.Key.Value );
			pair.Value.SetEndpoints( a.Transform.position, b.Transform.position );
		}
	}

	private int cachedHeight;
	private int cachedWidth;
	private void Update()
	{
		if( cachedHeight != Screen.height || cachedWidth != Screen.width )
		{
			cachedHeight = Screen.height;
			cachedWidth = Screen.width;
		}
	}
}
