using JsonFx.Json;

namespace cardinal.src.campaign.cinemas
{
    /// <summary>
    /// Used to describe a new ally bubble.
    /// </summary>
    public class AllyInfo
    {
        /// <summary>
        /// Image key of the ally, used to build the asset name of the ally picture.
        /// </summary>
        [JsonName("image")] public string Image;
        [JsonName("name")] public string Name;
    }
}
