/// <summary>
/// Something that can be shown or hidden.
/// </summary>
public interface IHideable
{
	bool Show { get; set; }
}
