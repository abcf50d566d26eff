/*
 * Mirrors the subscribed entity's Children into the ListCardArea on the same object, reassigning
 * Cards each time dirtyUpdate runs.
 */
using UnityEngine;
using cardinal.src;
using solnerex.core.layout.itemlist;
using solnerex.core.match;
using solnerex.core.attributes;

[RequireComponent(typeof(ListCardArea))]
public class ChildListRenderer : VersionedSubscriber<EntityComponent>
{
	private ListCardArea list;
	
	public ChildListRenderer()
	{
		
	}

	private void Awake()
	{
		list = GetComponent<ListCardArea>();
	}

	protected override void dirtyUpdate()
	{
		list.Cards = model.Children;
	}
}
