using UnityEngine;

namespace solnerex.core.errorInfo
{
    /// <summary>
    /// The fallback error handler: a failed status is written to the error log, success is ignored.
    /// </summary>
    public class ErrorLogger : IHandleErrorInfo
    {
        public void Handle(ErrorInfo error)
        {
            if (error.Failed)
            {
                Debug.LogError(error.ToString());
            }
        }
    }
}
