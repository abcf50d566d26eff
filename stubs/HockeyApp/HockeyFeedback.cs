// Stand-in for the HockeyApp plug-in's feedback call: posts a feedback thread to the app's
// HockeyApp feedback address as a form; the caller waits on the returned request.
using UnityEngine;

public static class HockeyFeedback
{
    public static WWW PostFeedback(string appID, string subject, string text, string token)
    {
        WWWForm form = new WWWForm();
        form.AddField("subject", subject);
        form.AddField("text", text);
        if (!string.IsNullOrEmpty(token))
        {
            form.AddField("token", token);
        }
        return new WWW("https://rink.hockeyapp.net/api/2/apps/" + WWW.EscapeURL(appID) + "/feedback", form);
    }
}
