using solnerex.core;

namespace cardinal.src.login.commands
{
    /// <summary>
    /// Tells whether the gateway refused the connection because the client must be upgraded.
    /// </summary>
    public static class ConnectionErrorCodes
    {
        // The gateway's refusal reason (a localization key) when the client version is too old;
        // the connector reports a refusal as "Gateway error: " and the reason.
        private const string UPGRADE_REASON = "login.connectionError.upgradeClient";

        public static bool IsUpgradeError(ErrorInfo status)
        {
            return status.Failed && status.Exception != null && status.Exception.Message.EndsWith(UPGRADE_REASON);
        }
    }
}
