using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;

namespace zen.src.login.commands
{
    /// <summary>
    /// Registers the device for Google Cloud Messaging push notifications. GCM exists only on
    /// Android; elsewhere there is nothing to register and the command succeeds at once.
    /// </summary>
    public class RegisterForGCMPushNotificationsCommand : Command, IFailable
    {
        private ErrorInfo status = ErrorInfo.NONE;

        public ErrorInfo Status() { return status; }

        bool IFailable.Completed { get { return Completed; } }

        protected override IEnumerator execute()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                yield break;
            }
            // No push plug-in is present in this build to hand the registration to.
            status = new ErrorInfo() { Code = -1, Exception = new System.NotSupportedException("GCM registration needs the push notification plug-in") };
        }
    }
}
