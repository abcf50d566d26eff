/*
 * Pairs a list-item prefab with a store product and an optional doinker. When the instance is
 * configured, the product's composition goes to its SubscriptionProvider, and for dialog items the
 * doinker prefab is placed under the item's doinker root with the stored rotation.
 */
using solnerex.core;
using solnerex.core.ui;
using solnerex.core.data.composition;
using cardinal.src.data;
using cardinal.src.ui;

namespace cardinal.src.store.data
{
	//============================================================================
	public class StoreItemPrefabDataComponent : PrefabDataComponent<SelectableListItem>
	{
		//============================================================================
		public readonly HydraProductData Product;
		public readonly DoinkerDataComponent Doinker;

		//============================================================================
		public StoreItemPrefabDataComponent(SelectableListItem prefab, HydraProductData product, DoinkerDataComponent doinker) : base(prefab)
		{
			this.Product = product;
			this.Doinker = doinker;
		}

		//============================================================================
		public StoreItemPrefabDataComponent(SelectableListItem prefab, HydraProductData product) : base(prefab)
		{
			this.Product = product;
		}

		//============================================================================
		protected override void configureInstance()
		{
			// The instance must carry a SubscriptionProvider, or GetComponentOrThrow stops
			// configuration here.
			GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(Instance).Data = Product.Composition;

			// Plain SelectableListItem instances get no doinker even when one was supplied.
			if(Doinker != null && Instance is SelectableListDialogItem)
			{
				// The rotation is applied as local Euler angles, so it is relative to DoinkerRoot.
				var doinker = GameObjectUtil.Instantiate(Doinker.DoinkerPrefab, ((SelectableListDialogItem)Instance).DoinkerRoot);
				doinker.transform.localEulerAngles = Doinker.Rotation;
			}
		}
	}
}
