using solnerex.core;
using UnityEngine;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using solnerex.core.data;
using solnerex.core.data.providers;
using hydra.enums;

namespace cardinal.src.packsStore
{
    public class MultiPackPurchaseCountComponent : VersionedDataComponent
    {
        private int count;
        private readonly ICurrencyWallet goldWallet;

        public MultiPackPurchaseCountComponent(ICurrencyWallet goldWallet, HydraProductData product)
        {
            this.count = 1;
            Price = product.GetVirtualPrice(CurrencyNames.Gold).Price;
            this.goldWallet = goldWallet;
        }

        public int Price { get; private set; }

        public int Count
        {
            get { return count; }
            set
            {
                value = Mathf.Clamp(value, 1, GetMax());
                if (count != value)
                {
                    count = value;
                    markDirty();    
                }
            }
        }

        public void ResetCount()
        {
            Count = 1;
        }

        public void Increment()
        {
            if (CanIncrement())
            {
                Count += 1;    
            }
        }

        public void Decrement()
        {
            if (CanDecrement())
            {
                Count -= 1;    
            }
        }

        public bool CanIncrement()
        {
            return Count < GetMax();
        }

        public bool CanDecrement()
        {
            return Count > 1;
        }

        public int GetMax()
        {
            return Mathf.Min(goldWallet.GetValue() / Price, 99);
        }

        public override ulong Version
        {
            get { return base.Version + goldWallet.Version; }
        }
    }
}
