/*
 * Wraps a friend-service reply dictionary. Code comes from "code", and Message and the nested
 * Response are each read only if present. A null dictionary leaves Code at 0 and the other two
 * null.
 */
using System;
using System.Collections.Generic;

namespace cardinal.src.social.data
{
    public class FriendResponse
    {
        public readonly int Code;
        public readonly string Message;
        public readonly IDictionary<string, object> Response;

        public FriendResponse(IDictionary<string, object> responseData)
        {
            if (responseData != null)
            {
                // "code" is read without a key check. Convert.ToInt32 accepts any numeric or
                // numeric-string value, such as a long from parsed JSON.
                Code = Convert.ToInt32(responseData["code"]);

                if (responseData.ContainsKey("message"))
                {
                    Message = (string)responseData["message"];
                }

                if (responseData.ContainsKey("response"))
                {
                    Response = (IDictionary<string, object>)responseData["response"];
                }
            }
        }

        public string SessionID
        {
            get
            {
                // Empty when the reply had no "response" entry. Otherwise "session_id" is read
                // without a key check.
                return Response == null ? string.Empty : (string)Response["session_id"];
            }
        }
    }
}
