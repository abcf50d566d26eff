namespace solnerex.core.match {
    /// <summary>
	/// 30XXYY, Framework 30, Match XX, Error|Warning|Diagnostic YY
	/// </summary>
    public static class MatchErrors {
        /// <summary>
        /// Seven-digit codes starting with 30, the match prefix from the summary.
        /// </summary>
        public const int INFINITE_LOOP_DETECTED = 3000010;
        public const int SEQUENCE_COULD_NOT_BE_PARSED = 3000020;
        public const int SERVER_CRASH = 3000030;
    }
}
