namespace hydra.enums {
    /// <summary>
    /// Implicit values run from PBM 0 through PassAndPlay 4.
    /// </summary>
    public enum MatchType {
        PBM,
        Tutorial,
        Solo,
        Friend,
        PassAndPlay
    }
}
