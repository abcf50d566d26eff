namespace solnerex.core.direction {
	/// <summary>
	/// Which way items run along an axis; Orthogonal runs along none.
	/// </summary>
	public enum Direction {
		Positive,
		Negative,
		Orthogonal
	}
}
