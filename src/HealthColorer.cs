using solnerex.core.attributes;

/// <summary>
/// Centralizes how to determine what color a given attribute should have.
/// </summary>
public static class HealthColorer {
	public enum State {
		Normal,
		ModUp,
		Damaged,
		ModDown
	}

	/// <summary>
	/// Determines the color state based on the given attribute.
	/// </summary>
	/// <returns>The state.</returns>
	/// <param name="attribute">Any attribute.</param>
	/// <param name="isWounded">If set to <c>true</c>, returns state ModDown.</param>
	public static State GetState(IAttribute<int?> attribute, bool isWounded) {
		int value = attribute.Value ?? 0;
		int origValue = attribute.OriginalValue ?? 0;
		int modValue = attribute.ModValue ?? 0;

		if(value < origValue)
			return State.Damaged;

		if(isWounded)
			return State.ModDown;

		if(modValue < 0)
			return State.ModDown;

		if(modValue > 0)
			return State.ModUp;

		return State.Normal;
	}
}
