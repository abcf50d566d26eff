/// <summary>
/// The banner properties the server sends for a product archetype.
/// </summary>
public class ProductBannerInfo
{
}
