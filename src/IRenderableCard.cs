/// <summary>
/// Something a card can be drawn from: its ID as a Guid and its attributes (null when it carries
/// none).
/// </summary>
public interface IRenderableCard {
    System.Guid Guid { get; }

    solnerex.core.attributes.ReadOnlyAttributes Attributes { get; }
}
