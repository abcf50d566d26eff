using solnerex.core.data.composition;

namespace cardinal.renderer.configData
{
    /// <summary>
    /// Per-entity animation state: whether the card rests where it is laid out, or is being moved
    /// by an animation or a drag this pass.
    /// </summary>
    public class CardAnimationData : DataComponent
    {
        public bool AtRest = true;
    }
}
