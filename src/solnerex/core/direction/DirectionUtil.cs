namespace solnerex.core.direction {
	public static class DirectionUtil {
		/// <summary>
		/// The sign of a direction: 1 positive, -1 negative, 0 orthogonal.
		/// </summary>
		public static float ToScaler(Direction direction) {
			switch (direction) {
				case Direction.Positive:
					return 1;
				case Direction.Negative:
					return -1;
				default:
					return 0;
			}
		}
	}
}
