/*
 * Player seats; NONE is -1, so Player1 through Player4 take 0 to 3.
 */
namespace cardinal.src.match {
    public enum Players {
        NONE = -1,
        Player1,
        Player2,
        Player3,
        Player4
    }
}
