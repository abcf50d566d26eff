/// <summary>
/// Holds the client build's version string as a compile-time constant.
/// </summary>
public static class ClientVersion {
    public const string Version = "1.14.1.658";
}
