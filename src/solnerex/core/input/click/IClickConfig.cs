namespace solnerex.core.input.click {
    public interface IClickConfig {
        /// <summary>
        /// Furthest distance, in screen units, a press may move between down and up and still click.
        /// </summary>
        float ClickSlop{get;}
        /// <summary>
        /// Longest time, in seconds, a press may stay down and still click.
        /// </summary>
        float ClickTimeout{get;}
    }
}
