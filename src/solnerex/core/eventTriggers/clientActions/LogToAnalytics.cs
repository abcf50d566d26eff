/*
 * Client action holding four strings read from JSON: a name under its own key and three free
 * values s1, s2 and s3, all set once by the constructor and readonly afterwards.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class LogToAnalytics : ClientAction
    {
        [JsonName("kontagentName")]
        public readonly string kontagentName;

        [JsonName("s1")]
        public readonly string s1;

        [JsonName("s2")]
        public readonly string s2;

        [JsonName("s3")]
        public readonly string s3;

        public LogToAnalytics(string kontagentName, string s1, string s2, string s3)
        {
            this.kontagentName = kontagentName;

            this.s1 = s1;
            this.s2 = s2;
            this.s3 = s3;
        }
    }
}
