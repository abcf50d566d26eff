namespace solnerex.core.layout.screen {
    /// <summary>
    /// Where an overlay sits against a screen rect: the side it lies on, then where along that
    /// side (centred, or lined up with one of the rect's edges as a baseline).
    /// </summary>
    public enum OrientToRect {
        MiddleCenter,
        TopCenter,
        TopLeftBaseline,
        TopRightBaseline,
        BottomCenter,
        BottomLeftBaseline,
        BottomRightBaseline,
        LeftMiddle,
        LeftTopBaseline,
        LeftBottomBaseline,
        RightMiddle,
        RightTopBaseline,
        RightBottomBaseline
    }
}
