/*
 * Playmat locations with NONE at zero, then two lanes, the history tray and two gems at 1 to 5.
 */
namespace cardinal.src.match {
    public enum PlaymatPiles {
        NONE,
        PlaymatLane1,
        PlaymatLane2,
        PlayHistoryTray,
        PlaymatGem1,
        PlaymatGem2
    }
}
