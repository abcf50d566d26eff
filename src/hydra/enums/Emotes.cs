namespace hydra.enums {
    /// <summary>
    /// Implicit values run from Hello 0 through Concede 8.
    /// </summary>
    public enum Emotes {
        Hello,
        GoodGame,
        Implore,
        Taunt,
        Oops,
        NicePlay,
        ThankYou,
        Sorry,
        Concede
    }
}
