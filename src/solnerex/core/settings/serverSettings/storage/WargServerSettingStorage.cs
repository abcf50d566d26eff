/*
 * Sends batched setting save requests to the server from one endless coroutine, started in start.
 * Each pass waits until the session is initialized and saves are pending, then drains the pending
 * requests into saves. It reloads current values into map with GetAll and applies every request to
 * it. SaveAccountSettings runs only if the map's version changed, and its steps are yielded from
 * this coroutine. Every request then gets Complete with the result. If the session is no longer
 * initialized after the drain, the changes are dropped and the requests complete with false.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.session;

namespace solnerex.core.settings.serverSettings.storage {
    public class WargServerSettingStorage : ServerSettingStorage {
        private SessionProvider sessionProvider;

        private readonly List<save.SaveRequest> saves = new List<save.SaveRequest>();
        private readonly VersionedMap<int, int> map = new VersionedMap<int, int>();

        protected override void start() {
            DataProvider.Get(out sessionProvider);
            StartCoroutine(processSaves());
        }

        private IEnumerator processSaves() {
            while (true) {
                while (!sessionProvider.Initialized) {
                    yield return null;
                }

                while (sessionProvider.Initialized && PendingSaves == 0) {
                    yield return null;
                }

                drainQueue(saves);

                bool success;

                if (sessionProvider.Initialized) {
                    map.Clear();
                    GetAll(map);
                    ulong cachedMap = map.Version;

                    foreach (save.SaveRequest request in saves) {
                        request.ApplyTo(map);
                    }

                    // An unchanged version means the requests left every value as it was, so no
                    // server call is made and the batch counts as saved.
                    if (cachedMap == map.Version) {
                        success = true;
                    } else {
                        save.SaveAccountSettings saveToServer = new save.SaveAccountSettings(accountProvider, map);
                        while (saveToServer.MoveNext()) {
                            yield return saveToServer.Current;
                        }

                        success = saveToServer.Success;

                        if (!success) {
                            UnityEngine.Debug.LogError("Could not save AccountSettings.");
                        }
                    }
                } else {
                    UnityEngine.Debug.LogWarning("Dropping unsaved changes to AccountSettings");
                    success = false;
                }

                foreach (save.SaveRequest request in saves) {
                    request.Complete(success);
                }

                saves.Clear();
            }
        }
    }
}
