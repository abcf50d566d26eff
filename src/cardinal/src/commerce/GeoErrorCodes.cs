/*
 * Error codes for the geo lookup. A WWW failure becomes 3100000 plus its HTTP status, so status
 * 404 gives 3100404.
 */
using UnityEngine;

using solnerex.core.util;

namespace cardinal.src.commerce
{
  public static class GeoErrorCodes
  {
    public const int GEO_WWW_ERROR_PREFIX = 3100000;

    public const int GEO_MISSING_COUNTRY_HEADER = 3200001;

    public const int GEO_WWW_NO_RESPONSE = 3200002;

    public static int GetGeoWWWError(WWW www)
    {
      return GEO_WWW_ERROR_PREFIX + WWWUtil.GetStatusCode(www);
    }
  }
}
