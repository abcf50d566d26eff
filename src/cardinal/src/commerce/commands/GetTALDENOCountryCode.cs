/*
 * Command that fetches a URL and reads the country code from the response's X-Geo-Country header.
 * Demo mode skips the request and reports US. Failures are recorded as geo error codes: one for no
 * bytes received, one built from the HTTP status, and one for a response lacking the header.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using cardinal.src.demo;
using cardinal.preferences;

namespace cardinal.src.commerce.commands
{
  public class GetTALDENOCountryCode : solnerex.core.commands.Command, solnerex.core.commands.IFailable
  {
    /// <summary>
    /// The header name is lower-cased once here and used as the key into responseHeaders.
    /// </summary>
    private static readonly string KEY = "X-Geo-Country".ToLower();
    private readonly string url;

    private solnerex.core.ErrorInfo status;

    public GetTALDENOCountryCode(string url)
    {
      this.url = url;
    }

    public solnerex.core.ErrorInfo Status()
    {
      return status;
    }

    public bool Success
    {
      get { return status.Succeeded; }
    }

    bool solnerex.core.commands.IFailable.Completed
    {
      get { return base.Completed; }
    }

    public string CountryCode { get; private set; }

    protected override IEnumerator execute()
    {
      if (Prefs.DemoMode != DemoModeFlavors.NONE)
      {
        CountryCode = "US";
        yield break;
      }
      status = solnerex.core.ErrorInfo.NONE;

      // The using block disposes the request after its result has been read.
      using (WWW www = new WWW(url))
      {
        yield return www;
        while(!www.isDone) yield return null;

        if (!string.IsNullOrEmpty(www.error))
        {
          // Zero bytes downloaded means no response arrived, so a fixed code is used instead of
          // one built from a status.
          if (www.bytesDownloaded == 0)
          {
            status = (solnerex.core.ErrorInfo) GeoErrorCodes.GEO_WWW_NO_RESPONSE;
          }
          else
          {
            status = (solnerex.core.ErrorInfo) GeoErrorCodes.GetGeoWWWError(www);
          }
        }
        else
        {
          string result = null;
          // A missing headers dictionary is treated the same as a missing header.
          if (www.responseHeaders != null && www.responseHeaders.TryGetValue(KEY, out result))
          {
            CountryCode = result;
          }
          else
          {
            status = (solnerex.core.ErrorInfo) GeoErrorCodes.GEO_MISSING_COUNTRY_HEADER;
          }
        }
      }
    }
  }
}
