/*
 * Picks, pools and sets up the renderer prefabs for match cards, avatars and the ring.
 * fetchRenderer asks getPrefabForData for a prefab. selectCardPrefab chooses it from the display
 * mode in the visibility configuration, and for the detailed mode from whether the entity is
 * introduced. fetchRenderer then takes a pooled instance when RequestInstance succeeds, or
 * instantiates a new one under this transform. cleanupRenderer hands instances back to their pool
 * and falls back to the base cleanup when ReleaseInstance refuses them. Awake builds the pools and
 * subscribes DestroyStaleRenderers to memory warnings, and OnDestroy removes that subscription.
 */
using solnerex.core.match;
using System.Collections.Generic;
using cardinal.renderer.configData;
using cardinal.src.match.pooling;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace cardinal.renderer.manager
{
	public class MatchRenderProvider : RenderProvider
	{
		[SerializeField]
		private SubscriptionProvider cardBackPrefab;
		[SerializeField]
		private SubscriptionProvider detailedPrefab;
		[SerializeField]
		private SubscriptionProvider inPlayPrefab;
		[SerializeField] 
		private SubscriptionProvider supportPrefab;
		[SerializeField]
		private SubscriptionProvider player1AvatarPrefab;
		[SerializeField]
		private SubscriptionProvider player2AvatarPrefab;
		[SerializeField]
		private SubscriptionProvider handColliderPrefab;
		[SerializeField]
		private SubscriptionProvider magickaRing;
		[SerializeField]
		private SubscriptionProvider noColliderPrefab;

		/// <summary>
		/// These sizes are read only in Awake, so changing them after Awake does not resize the
		/// pools.
		/// </summary>
		public int inPlayPoolSize = 12;
		public int supportPoolSize = 2;
		public int detailedPoolSize = 8;
		public int handColliderPoolSize = 2;
		public int cardBackPoolSize = 8;
		/// <summary>
		/// Replaces inPlayPoolSize on minimum-spec memory devices, so the in-play pool holds 4
		/// instances instead of 12 with these defaults.
		/// </summary>
		public int minSpecInPlayPoolSize = 4;
		public int tilePoolSize = 8;
		public int noColliderPoolSize = 2;

		/// <summary>
		/// Six pools, one for each of six prefabs; the avatar prefabs and magickaRing have no pool
		/// here.
		/// </summary>
		PrefabPoolGrouping<SubscriptionProvider> providerPools;

		/// <summary>
		/// Reusable queue that EmptyPool fills; it is created on the first memory warning and kept
		/// between calls.
		/// </summary>
		Queue<SubscriptionProvider> emptyPoolBucket;
		bool isMemoryMinSpec;


		/// <summary>
		/// Registers for memory warnings and builds the prefab pools,
		/// using a smaller in-play pool on minimum-spec memory devices.
		/// </summary>
		private void Awake ()
		{
			MemoryWatchdog memoryWatchdog = Finder.FindOrThrow<MemoryWatchdog>();
			memoryWatchdog.OnMemoryWarningResolution += DestroyStaleRenderers;
			isMemoryMinSpec = memoryWatchdog.isMemoryMinSpecDevice();
			
			int actualInPlayPoolSize = inPlayPoolSize;
			int actualDetailedCardPoolSize = detailedPoolSize;
			if (isMemoryMinSpec)
			{
				actualInPlayPoolSize = minSpecInPlayPoolSize;
			}
			// The in-play pool is the only one built with its last argument set to true.
			providerPools = new PrefabPoolGrouping<SubscriptionProvider>(new PrefabPool<SubscriptionProvider>[] {
				new PrefabPool<SubscriptionProvider>(inPlayPrefab, this.transform, actualInPlayPoolSize, true),
				new PrefabPool<SubscriptionProvider>(supportPrefab, this.transform, supportPoolSize, false),
				new PrefabPool<SubscriptionProvider>(detailedPrefab, this.transform, actualDetailedCardPoolSize, false),
				new PrefabPool<SubscriptionProvider>(handColliderPrefab, this.transform, handColliderPoolSize, false),
				new PrefabPool<SubscriptionProvider>(cardBackPrefab, this.transform, cardBackPoolSize, false),
				new PrefabPool<SubscriptionProvider>(noColliderPrefab, this.transform, noColliderPoolSize, false)
			});
		}

		protected override SubscriptionProvider getPrefabForData(DataComposition data, VisibilityConfiguration config)
		{
			SubscriptionProvider prefabToReturn;
			// Falls back to marking the data as introduced when it has no EntityComponent but
			// carries an ArchetypeComponent; the flag only affects the Detailed mode.
			var modeData = config.GetOne<ModeData>();
			bool introduced;
			EntityComponent entityComp;
			if (data.TryGetOne(out entityComp))
				introduced = entityComp.Introduced;
			else
				introduced = data.Has<solnerex.core.archetypes.ArchetypeComponent>();
			
			prefabToReturn = selectCardPrefab(introduced, modeData);
			return prefabToReturn;
		}

		SubscriptionProvider selectCardPrefab(bool introduced, ModeData modeData)
		{
			SubscriptionProvider prefabToReturn = null;
			
			switch(modeData.Mode)
			{
				case ModeData.DisplayMode.Detailed:
					// A detailed card shows its face once introduced and its back before that.
					prefabToReturn = introduced ? detailedPrefab : cardBackPrefab;
					break;
				case ModeData.DisplayMode.DetailedNoCollider:
					prefabToReturn = noColliderPrefab;
					break;
				case ModeData.DisplayMode.InPlay:
					prefabToReturn = inPlayPrefab;
					break;
				case ModeData.DisplayMode.Support:
					prefabToReturn = supportPrefab;
					break;
				case ModeData.DisplayMode.Avatar1:
					prefabToReturn = player1AvatarPrefab;
					break;
				case ModeData.DisplayMode.Avatar2:
					prefabToReturn = player2AvatarPrefab;
					break;
				case ModeData.DisplayMode.Hand:
					prefabToReturn = handColliderPrefab;
					break;
				case ModeData.DisplayMode.Ring:
					prefabToReturn = magickaRing;
					break;
				default:
					// Unhandled modes are logged, and null is returned as the prefab.
					Debug.LogError (string.Format ("Unexpected renderer! Mode: {0}, Introduced: {1}", modeData.Mode, introduced));
					prefabToReturn = null;
					break;
			}
			
			return prefabToReturn;
		}

		protected override void configureRenderer(VisibilityConfiguration config, SubscriptionProvider instance)
		{
			var modeData = config.GetOne<ModeData>();
			var colliderData = config.GetOne<ColliderData>();
			
			// Hand and DetailedNoCollider instances skip the collider toggle; every other mode's
			// instance must carry a Collider, because the result of GetComponent is used directly.
			if(modeData.Mode != ModeData.DisplayMode.Hand && modeData.Mode != ModeData.DisplayMode.DetailedNoCollider)
			{
				instance.GetComponent<Collider>().enabled = !colliderData.ColliderDisabled;
			}
			
			var hierarchyData = config.GetOne<HierarchyData>();

			// Reparents only when the parent differs, which leaves an instance already in place
			// untouched.
			if(instance.transform.parent != hierarchyData.Parent)
			{
				instance.transform.parent = hierarchyData.Parent;
			}
			
			if( isCard(instance) )
			{
				var markup = instance.GetComponent<solnerex.core.ui.moz.implementations.MozProviderSourceMarkup>();

				// Pooled instances come back with components added earlier, so the markup is added
				// only when it is missing, never twice.
				if( markup == null )
				{
					instance.gameObject.AddComponent<solnerex.core.ui.moz.implementations.MozProviderSourceMarkup>();
				}
			}
		}

		protected override void cleanupRenderer(RendererInfo info)
		{
			// When ReleaseInstance returns false, for example for an unpooled avatar, the base
			// cleanup disposes of the instance instead.
			if(!providerPools.ReleaseInstance(info.Prefab, info.Instance))
			{
				base.cleanupRenderer(info);
			}
		}

		protected override RendererInfo fetchRenderer(DataComposition data, VisibilityConfiguration config)
		{
			var prefab = getPrefabForData(data, config);
			SubscriptionProvider instance;

			if(providerPools.RequestInstance(prefab, out instance))
			{
				return new RendererInfo(prefab, instance);
			}
			else
			{
				// New instances go under this transform, the same parent the pools were given.
				instance = GameObjectUtil.Instantiate(prefab, transform);
			
				return new RendererInfo(prefab, instance);
			}
		}

		bool isCard(SubscriptionProvider provider)
		{
			EntityComponent entity;
			if( provider.Data.TryGetOne(out entity) && hydra.match.EntityUtil.IsCard(entity) )
			{
				return true;
			}

			return false;
		}
	
		public void DestroyStaleRenderers()
		{
			if (emptyPoolBucket == null)
				emptyPoolBucket = new Queue<SubscriptionProvider>();
            // Only the in-play pool is emptied into the bucket. The loop then passes leading
            // entries that compare equal to null to Object.Destroy and stops at the first live
            // entry, which stays queued for the next warning.
            providerPools.EmptyPool(inPlayPrefab, ref emptyPoolBucket);
			while (emptyPoolBucket.Count > 0)
			{
				if( emptyPoolBucket.Peek() == null)
				{
					Object.Destroy(emptyPoolBucket.Dequeue());
				}
				else
				{
					break;
				}
			}
		}


		/// <summary>
		/// Called when the component is destroyed.
		/// Doing some cleanup for events.
		/// </summary>
		private void OnDestroy ()
		{
			// Unsubscribing keeps the watchdog from calling into this destroyed component.
			MemoryWatchdog memoryWatchdog = Finder.FindOrThrow<MemoryWatchdog>();
			memoryWatchdog.OnMemoryWarningResolution -= DestroyStaleRenderers;
		}
	}
}
