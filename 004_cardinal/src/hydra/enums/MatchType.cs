namespace hydra.enums {
    /// <summary>
    /// Implicit values run from PBM 0 through PassAndPlay 4, then Unknown 5 and Offline 6.
    /// </summary>
    public enum MatchType {
        PBM,
        Tutorial,
        Solo,
        Friend,
        PassAndPlay,
        Unknown,
        Offline
    }
}
