/*
 * Carries a result as an integer code with an optional exception. The predefined values use
 * distinct negative codes for failures, and the conversions build a result from a raw code or from
 * an exception.
 */
using System;

namespace solnerex.core
{
    /// <summary>
    /// The outcome of a command: code 0 is success, any other code a failure, with the exception
    /// that caused it when there is one.
    /// </summary>
    public struct ErrorInfo
    {
        /// <summary>
        /// NONE is the only predefined success; every other predefined value has a nonzero code and
        /// so reads as Failed.
        /// </summary>
        public static readonly ErrorInfo NONE = new ErrorInfo { Code = 0 };
        public static readonly ErrorInfo ERROR_GENERIC = new ErrorInfo { Code = -1 };
        /// <summary>
        /// Only INTERRUPTED and DISCONNECTED carry an exception; the others leave it null, which
        /// ToString shows as "no exception".
        /// </summary>
        public static readonly ErrorInfo INTERRUPTED = new ErrorInfo { Code = -2, Exception = new OperationCanceledException("Interrupted") };
        public static readonly ErrorInfo USER = new ErrorInfo { Code = -3 };
        public static readonly ErrorInfo DISCONNECTED = new ErrorInfo { Code = -4, Exception = new Exception("Disconnected") };
        public static readonly ErrorInfo LOCALIZATION_NOT_DOWNLOADED = new ErrorInfo { Code = -5 };
        public static readonly ErrorInfo LEGAL_DOCS_TIMEOUT_ERROR = new ErrorInfo { Code = -6 };
        public static readonly ErrorInfo USER_REJECTED_DOC_ERROR = new ErrorInfo { Code = -7 };
        public static readonly ErrorInfo JoinGauntletError = new ErrorInfo { Code = -8 };
        public static readonly ErrorInfo JoinGauntletDisconnect = new ErrorInfo { Code = -9 };
        public static readonly ErrorInfo COUNT = new ErrorInfo { Code = -10 };

        public int Code;
        public Exception Exception;

        public bool Succeeded
        {
            get { return Code == 0; }
        }

        public bool Failed
        {
            get { return !Succeeded; }
        }

        /// <summary>
        /// A raw code becomes a result with no exception: (ErrorInfo)0 has Code 0 and Succeeded,
        /// while (ErrorInfo)-2 fails but lacks INTERRUPTED's exception.
        /// </summary>
        public static explicit operator ErrorInfo(int code)
        {
            return new ErrorInfo { Code = code };
        }

        /// <summary>
        /// An exception is a failure with code -1, as ExceptionHandledCommand reports it.
        /// </summary>
        public static implicit operator ErrorInfo(Exception exception)
        {
            return new ErrorInfo { Code = -1, Exception = exception };
        }

        public override string ToString()
        {
            // For example, INTERRUPTED prints "ErrorInfo -2: Interrupted" and USER prints
            // "ErrorInfo -3: no exception".
            return string.Format("ErrorInfo {0}: {1}", Code, Exception == null ? "no exception" : Exception.Message);
        }
    }
}
