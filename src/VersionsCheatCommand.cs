/*
 * Debug cheat that logs the hard-coded client version beside the server session version and the
 * asset bundle manifest version, finishing in a single coroutine step.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.bundles;
using solnerex.core.commands;
using solnerex.core.session;
using UnityEngine;
using solnerex.core.cheats;

public class VersionsCheatCommand : Command {

    [CheatCommandConstructor("versions", true)]
    public VersionsCheatCommand(IEnumerable<System.Tuple<CheatArgumentDefinition, string>> cheatInput) {
    }

    protected override IEnumerator execute() {
        SessionProvider session;
        Finder.FindOrThrow<SessionProvider>(out session);
        AssetBundleManager bundleManager = null;
        bundleManager = Finder.FindOrThrow<AssetBundleManager>();
        // Before the session is initialized the server version reads NOT CONNECTED.
        string serverVersion = session.Initialized ? session.Session.Version : "NOT CONNECTED";
        // A missing manager or a manifest version of zero or less is logged as UNKNOWN.
        string bundleVersion = bundleManager != null && bundleManager.ManifestVersion > 0 ? bundleManager.ManifestVersion.ToString() : "UNKNOWN";
        Debug.Log(string.Format("Versions [ Client: {0}, Server: {1}, Bundles: {2} ]", "1.14.1.658", serverVersion, bundleVersion));
        yield break;
    }
}
