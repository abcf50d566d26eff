namespace solnerex.core.input.context
{
    using System.Collections.Generic;
    using UnityEngine.UI;

    /// <summary>
    /// Its context offers every Selectable under this object, as the hierarchy stands when it is
    /// enabled.
    /// </summary>
    public class CreateHeirarchicalInputContext : CreateInputContext
    {
        protected override IEnumerable<Selectable> AvailableSelectables
        {
            get { return GetComponentsInChildren<Selectable>(); }
        }
    }
}
