/// <summary>
/// Which side a sliding panel rests on.
/// </summary>
public enum Align
{
    Left,
    Right
}
