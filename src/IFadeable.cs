/// <summary>
/// Something that fades in and out.
/// </summary>
public interface IFadeable : IHideable
{
	float FadeDuration { get; }

	void FadeTo(float percent);

	void SetToFade(float percent);
}
