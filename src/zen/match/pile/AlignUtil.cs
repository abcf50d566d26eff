namespace zen.match.pile {
    public static class AlignUtil {
        /// <summary>
        /// Where the content's center sits from the origin, in half sizes: resting on the minimum
        /// edge puts it at +1, on the maximum edge at -1, centered at 0.
        /// </summary>
        public static float ToScaler(Align align) {
            switch (align) {
                case Align.Min:
                    return 1;
                case Align.Max:
                    return -1;
                default:
                    return 0;
            }
        }
    }
}
