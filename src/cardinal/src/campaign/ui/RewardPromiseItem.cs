/*
 * An IconRenderer view keyed by PromiseTypes. Assigning a different value marks it dirty, and
 * intValue gives the base renderer the enum's integer value. The inspector helpers list every enum
 * value and map a key back to its name.
 */
using cardinal.src.rewards.promises;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.data;
using UnityEngine;
using System.Linq;

namespace cardinal.src.campaign.ui
{
    public class RewardPromiseItem : IconRenderer, IView<PromiseTypes>
    {
        private PromiseTypes value;

        public PromiseTypes Model
        {
            get { return value; }
            set
            {
                if(this.value != value)
                {
                    this.value = value;
                    dirty = true;
                }
            }
        }

        protected override int intValue
        {
            get { return (int)value; }
        }

        protected override int[] inspectorGetKeys()
        {
            return EnumUtil.IntValues<PromiseTypes>().ToArray();
        }

        protected override string inspectorGetKeyName(int key)
        {
            string name = EnumUtil.GetName<PromiseTypes>(key);
            // A key with no matching enum name falls back to the name of NONE rather than null.
            return name ?? PromiseTypes.NONE.ToString();
        }
    }
}
