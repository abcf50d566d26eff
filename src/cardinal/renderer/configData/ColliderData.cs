/*
 * A data component that carries a single flag, ColliderDisabled, which defaults to false.
 */
using solnerex.core.data.composition;

namespace cardinal.renderer.configData
{
    public class ColliderData : DataComponent
    {
        public bool ColliderDisabled = false;
    }
}
