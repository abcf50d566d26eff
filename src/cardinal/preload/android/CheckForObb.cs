/*
 * On Android, checks that the main expansion file for the current bundle version exists before the
 * game initializes. If the file is absent, Start downloads it from the asset URL with a
 * DownloadObbCommand coroutine, and Update feeds that command's Progress to the bar animator and
 * the label. On other platforms Awake hides the bar and enables Initialize at once.
 */
using System.Collections;
using System.IO;
using cardinal.preferences;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.preload.android
{
    internal class CheckForObb : MonoBehaviour
    {
        private DownloadObbCommand command;

        [SerializeField]
        private Text progressLabel = null;

        [SerializeField]
        private Animator bar = null;

        [SerializeField]
        private GameObject ShowBar = null;

        [SerializeField]
        private GameObject Initialize = null;

        private readonly int progressValue = Animator.StringToHash("ProgressValue");

        /// <summary>
        /// Because Start returns IEnumerator it runs as a coroutine, so the yield below suspends it
        /// until the download finishes; Initialize is activated only after that, or straight away
        /// when the file already exists.
        /// </summary>
        private IEnumerator Start()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("Starting");
                this.ShowBar.SetActive(true);
                var basePath = Obb.GetObbExpansionPath() + "/";
                var version = Obb.GetBundleVersionNumber();
                Debug.Log("Current Version: " + version);
                var path = $"{basePath}main.{version}.com.sylevia.Cardinal.obb";
                if (!File.Exists(path))
                {
                    Debug.Log("File does not exist");
                    Obb.CreateObbPath();
                    string url = Prefs.AssetURL;
                    var obbLocation = $"{url}obb/main.{version}.com.sylevia.Cardinal.obb";
                    Debug.Log("Starting Download Command");
                    this.command = new DownloadObbCommand(obbLocation, path);
                    yield return this.StartCoroutine(this.command);
                    Debug.Log("Initializing");
                    this.Initialize.SetActive(true);
                }
                else
                {
                    this.Initialize.SetActive(true);
                }
            }
        }

        private void Update()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            // command stays null unless Start began a download, so nothing is updated when the
            // file was already present.
            if (this.progressLabel != null && this.command != null)
            {
                this.bar.SetFloat(this.progressValue, this.command.Progress);
                // P0 multiplies the fraction by 100 and rounds, so a Progress of 0.456 shows as 46
                // percent.
                this.progressLabel.text = this.command.Progress.ToString("P0");
            }
        }

        private void Awake()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                this.ShowBar.SetActive(false);
                this.Initialize.SetActive(true);
            }
        }
    }
}
