// Plain stand-in for the HockeyApp plug-in's feedback call: the crash-report service is not reached
// from here, so nothing is sent and the returned request ends at once with an error.
using UnityEngine;

public static class HockeyFeedback
{
    public static WWW PostFeedback(string appID, string subject, string text, string token)
    {
        return new WWW("hockeyapp-feedback-not-available");
    }
}
