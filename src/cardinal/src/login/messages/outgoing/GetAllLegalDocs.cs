using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.login.messages.outgoing
{
    /// <summary>
    /// <para>Outgoing request for the legal documents of a country, in a locale.</para>
    /// Responded to with <see cref="cardinal.login.messages.incoming.RequiredLegalDocs"/>
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetAllLegalDocs
    {
        [JsonName("countryCode")]
        public string CountryCode;

        [JsonName("locale")]
        public string Locale;

        public GetAllLegalDocs(string countryCode, string locale)
        {
            this.CountryCode = countryCode;
            this.Locale = locale;
        }

        public GetAllLegalDocs(string countryCode, TextLocalization.Locale locale) : this(countryCode, locale.ToString())
        {
        }
    }
}
