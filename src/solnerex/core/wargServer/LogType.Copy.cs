/*
 * Bit flags selecting log categories. Values combine, so Serialize | Deserialize equals 3, and
 * None, which is 0, selects nothing.
 */
using System;

namespace solnerex.core.wargServer {
    [Flags]
    public enum LogType {
        None = 0,
        Serialize = 1 << 0,
        Deserialize = 1 << 1,
        SocketState = 1 << 2,
        ReadThreadActivity = 1 << 3,
        WriteThreadActivity = 1 << 4,
        SlowParse = 1 << 5,
        PingPong = 1 << 6,
        ReadQueue = 1 << 7,
        WriteQueue = 1 << 8
    }
}
