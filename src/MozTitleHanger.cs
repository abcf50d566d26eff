using cardinal.src.match.moz;

/// <summary>
/// This class handles displaying Title Hangers.
/// </summary>
public class MozTitleHanger : MozBaseHanger
{
    [UnityEngine.SerializeField]
    FreeTypePluginTextArea descriptionLarge = null;

    #region Unity Methods
    /// <summary>
    /// This method sets the Title text based on the data
    /// </summary>
    protected override void dirtyUpdate()
    {
        // Shows only the title text; the description and icons are not used by this hanger.
        this.descriptionLarge.Text = this.Data.Title;
    }
    #endregion
}
