using cardinal.src.match.moz;
using hydra.enums;

/// <summary>
/// A Model for Hangers that display a Keyword
/// </summary>
public class KeywordHangerModel : IMozHangerModel
{
    /// <summary>
    /// The keyword of this hanger
    /// </summary>
    public readonly Keywords Keyword;

    /// <summary>
    /// Creates a new instance of a KeywordHangerModel
    /// </summary>
    /// <param name="keyword">The keyword to display in the hanger</param>
    public KeywordHangerModel(Keywords keyword)
    {
        this.Keyword = keyword;
        // The description key is the name key plus ".Description", so both strings must exist
        // under matching keys in localisation.
        var _nameKey = EnumUtil.GetLocalizationKey(keyword);
        // Title and description are looked up once here, so a language change is not picked up by
        // hangers already cached.
        this.Title = L.LT(_nameKey);
        this.Description = L.LT(_nameKey + ".Description");
    }

    #region IHangerModel Members
    /// <summary>
    /// The title of this hanger
    /// <para/>Should always return the same value
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// The description of this hanger
    /// <para/>Should always return the same value
    /// </summary>
    public string Description { get; private set; }
    /// <summary>
    /// The icon of this hanger
    /// <para/>Should always return the same value
    /// </summary>
    public UnityEngine.Texture Icon { get; private set; }
    /// <summary>
    /// The number of instances in the stack
    /// </summary>
    public int InstanceCount { get { return 1; } }
    #endregion

    #region IVersionedModel Members
    /// <summary>
    /// Always 1, because this model doesn't change
    /// </summary>
    ulong IVersionedModel.Version { get { return 1; } }
    #endregion
}
