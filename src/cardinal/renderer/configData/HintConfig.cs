using solnerex.core.data.composition;

namespace cardinal.renderer.configData
{
    /// <summary>
    /// Per-entity flag: whether the entity may show a hint. With the default of false, no hint.
    /// </summary>
    public class HintConfig : DataComponent
    {
        public bool Hintable = false;
    }
}
