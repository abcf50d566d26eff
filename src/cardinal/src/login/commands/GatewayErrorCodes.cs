using System;
using System.Net.Sockets;
using solnerex.core;

namespace cardinal.src.login.commands
{
    /// <summary>
    /// Tells apart the ways a gateway connect can fail.
    /// </summary>
    public static class GatewayErrorCodes
    {
        /// <summary>
        /// True when the connect failed on the socket itself (no route, refused, timed out), not
        /// on the gateway's answer.
        /// </summary>
        public static bool IsSocketError(ErrorInfo status)
        {
            for (Exception e = status.Exception; e != null; e = e.InnerException)
            {
                if (e is SocketException)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
