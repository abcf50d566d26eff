/*
 * Keeps one child instance per distinct entry of the model list, adding and destroying children by
 * diffing the model against a snapshot taken at the previous update. Reused sets hold the
 * snapshot, the additions and the removals, so each update allocates no new collections. A
 * PrefabProvider on the same GameObject, if present, chooses the prefab per item; otherwise
 * BasicPrefab is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.util;

namespace core.data.list
{
	/// <summary>
	/// Wrapper class to instantiate contents of a list.
	/// </summary>
	public class ProviderInstantiator : VersionedView< IVersionedList<DataComposition> > 
	{
		private PrefabProvider provider;

		[SerializeField]
		private SubscriptionProvider BasicPrefab;

		private Dictionary<DataComposition, SubscriptionProvider> items = 
			new Dictionary<DataComposition, SubscriptionProvider>();

		private HashSet<DataComposition> oldItems = new HashSet<DataComposition>();
		private HashSet<DataComposition> newItems = new HashSet<DataComposition>();
		private HashSet<DataComposition> missingItems = new HashSet<DataComposition>();

		private void Awake()
		{
			this.provider = GetComponent<PrefabProvider>();
		}

		/// <summary>
		/// Updates the list contents to reflect the provided list.
		/// </summary>
		protected override void dirtyUpdate()
		{
			// newItems becomes Model minus the previous snapshot; duplicate model entries collapse
			// into one instance.
			ListUtil.NonAllocatingUnionWith( newItems, Model );
			newItems.ExceptWith( oldItems );

			ListUtil.NonAllocatingUnionWith( missingItems, oldItems );
			missingItems.ExceptWith( Model );

			foreach( var missing in missingItems )
			{
				// Destroy takes effect only at the end of the frame, so detaching first keeps the
				// dying child out of the sibling indexing below.
				items[ missing ].transform.SetParent( null, false );
				Destroy( items[ missing ].gameObject );
				items.Remove( missing );
			}

			foreach( var item in newItems )
			{
				var prefab = this.BasicPrefab;
				if( this.provider != null )
				{
					prefab = this.provider.GetPrefabForData( item );
				}

				var instance = GameObjectUtil.Instantiate( prefab, this.transform );
				instance.Data = item;
				items.Add( item, instance );
				// Only new items are placed by their model index; existing children are not
				// reordered when the model order changes.
				instance.transform.SetSiblingIndex( this.Model.IndexOf( item ) );
			}

			this.missingItems.Clear();
			this.newItems.Clear();
			this.oldItems.Clear();
			// The snapshot is rebuilt from the current model so the next update diffs against it.
			ListUtil.NonAllocatingUnionWith( this.oldItems, this.Model );
		}
	}
}
