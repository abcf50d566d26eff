// Stand-in for the HockeyApp plug-in's feedback call: the crash-report service can't be reached from
// here, so each feedback is kept instead, its subject and text in a file of its own under the
// program's persistent data folder (feedback/<UTC time>.txt), where a developer can read it. The
// request reads that file back: it ends without error once the feedback is kept, and with the reason
// when nothing could be written.
using System;
using System.IO;
using UnityEngine;

public static class HockeyFeedback
{
    public static WWW PostFeedback(string appID, string subject, string text, string token)
    {
        string folder = Path.Combine(Application.persistentDataPath, "feedback");
        string file = Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fffffff") + ".txt");
        try
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, subject + "\n\n" + text + "\n");
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            // Nothing was kept: reading the file back fails with the reason.
        }
        return new WWW(file);
    }
}
