/*
 * Fills the node's label with its string passed through L.LT, in awake for the Data already held
 * and in init when a datum is assigned.
 */
using UnityEngine.UI;

namespace solnerex.core.ui.ugui
{
    public class StringComboBoxNode : ComboBoxNode<string>
    {
        [UnityEngine.SerializeField]
        private Text label;

        protected override void awake()
        {
            base.awake();
            this.label.text = L.LT(this.Data);
        }

        protected override void init(string datum)
        {
            this.label.text = L.LT(datum);
        }
    }
}
