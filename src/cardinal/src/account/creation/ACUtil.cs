/*
 * Builds the accounts endpoint URL from an auth token's base URL, ensuring exactly one "accounts/"
 * suffix with a single slash before it.
 */
using System;
using cardinal.login.messages.incoming;

namespace cardinal.src.account.creation {
    public static class ACUtil {
        public static string GetAccountURL(RequestedHydraAuthToken authToken) {
            if(null == authToken) {
                throw new ArgumentNullException("authToken");
            }
            // An empty string throws the same exception as null.
            if(string.IsNullOrEmpty(authToken.url)) {
                throw new ArgumentNullException("authToken.url");
            }
            
            // Examples: "h/accounts/" is unchanged, "h/accounts" becomes "h/accounts/", "h/"
            // becomes "h/accounts/", and "h" becomes "h/accounts/".
            if(authToken.url.EndsWith("accounts/")) {
                return authToken.url;
            } else if(authToken.url.EndsWith("accounts")) {
                return authToken.url + "/";
            } else if(authToken.url.EndsWith("/")) {
                return authToken.url + "accounts/";
            } else {
                return authToken.url + "/accounts/";
            }
        }
    }
}
