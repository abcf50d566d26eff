/*
 * Three lowercase custom HTTP header names, each with the x- prefix.
 */
namespace cardinal.src.social
{
    public static class RequestHeaders
    {
        public const string Friends_Session_ID = "x-friends-session-id";
        public const string Src_FP = "x-src-fp";
        public const string Platform = "x-platform";
    }
}
