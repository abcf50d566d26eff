using System;
using UnityEngine;

namespace solnerex.core.bundlemanager {
    /// <summary>
    /// Error codes for failed downloads: a prefix for what was downloaded plus the HTTP status of
    /// the answer (0 when there was none).
    /// </summary>
    public static class AssetBundleErrorCodes {
        const int BUNDLE_DOWNLOAD_ERROR_PREFIX = 3701000;
        const int MANIFEST_DOWNLOAD_ERROR_PREFIX = 2001000;
        const int MANIFEST_VERSION_DOWNLOAD_ERROR_PREFIX = 2002000;

        public static int Get_BUNDLE_DOWNLOAD_ERROR(WWW www) {
            return BUNDLE_DOWNLOAD_ERROR_PREFIX + httpStatus(www.error);
        }

        public static ErrorInfo Get_MANIFEST_DOWNLOAD_ERROR(ErrorInfo status) {
            return new ErrorInfo { Code = MANIFEST_DOWNLOAD_ERROR_PREFIX + status.Code % 1000, Exception = status.Exception };
        }

        public static ErrorInfo Get_MANIFEST_VERSION_DOWNLOAD_ERROR_PREFIX(WWW www) {
            return new ErrorInfo { Code = MANIFEST_VERSION_DOWNLOAD_ERROR_PREFIX + httpStatus(www.error), Exception = new Exception(www.error) };
        }

        /// <summary>
        /// The status a download error starts with, such as 404 for "404 Not Found".
        /// </summary>
        static int httpStatus(string error) {
            int status;
            if (error != null && error.Length >= 3 && int.TryParse(error.Substring(0, 3), out status)) {
                return status;
            }
            return 0;
        }
    }
}
