namespace zen.match.pile {
    /// <summary>
    /// Which edge of a layout its content rests on.
    /// </summary>
    public enum Align {
        Min,
        Center,
        Max
    }
}
