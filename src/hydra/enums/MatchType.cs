namespace hydra.enums {
    /// <summary>
    /// Implicit values run from PBM 0 through PassAndPlay 4, then Unknown 5, Offline 6, SoloDraft 7, PvPDraft 8, Gauntlet 9 and Story 10.
    /// </summary>
    public enum MatchType {
        PBM,
        Tutorial,
        Solo,
        Friend,
        PassAndPlay,
        Unknown,
        Offline,
        SoloDraft,
        PvPDraft,
        Gauntlet,
        Story
    }
}
