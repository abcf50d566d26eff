/*
 * Removes the app's local data and quits. It stops the bundle downloader, wipes PlayerPrefs, and
 * closes and deletes every CoreDB found. It then deletes the persistent data and cache folders,
 * plus their parents if empty, and force-quits. Each deletion step catches and logs its own
 * exceptions, so a failure in one still lets the later steps and the quit run.
 */
using solnerex.core;

using UnityEngine;
using System.IO;

using solnerex.core.sqlite;
using solnerex.core.client;

using solnerex.u5bundles.bundles;

namespace cardinal.util
{
	public static class Uninstall
	{
		public static void UninstallAndQuit()
		{
			AssetRequester bundleDownloader;
			// DestroyImmediate removes the downloader right away, before the files below are
			// deleted, instead of at the end of the frame.
			if(Finder.TryFind<AssetRequester>(out bundleDownloader))
			{
				Object.DestroyImmediate(bundleDownloader);
			}
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();


			try
			{
				try
				{
					UnityEngine.Object[] objs = GameObject.FindObjectsOfType(typeof(CoreDB));
					foreach (var obj in objs)
					{
						((CoreDB)obj).CloseAndDelete();
					}
				}
				catch (System.Exception e)
				{
					Debug.LogWarning(e);
				}

				try
				{
					Directory.Delete(Application.persistentDataPath, true);

					// The parent folder is removed only when it is empty.
					string parentDirectory = new DirectoryInfo(Application.persistentDataPath).Parent.FullName;
					if (Directory.Exists(parentDirectory) && Directory.GetFileSystemEntries(parentDirectory).Length == 0)
					{
						Directory.Delete(parentDirectory, true);
					}
				}
				catch (System.Exception e)
				{
					Debug.LogWarning(e);
				}

				try
				{
					// Follows the same pattern as the persistent data folder: the cache parent is
					// removed only if nothing else remains in it.
					Directory.Delete(Application.temporaryCachePath, true);

					string parentDirectory = new DirectoryInfo(Application.temporaryCachePath).Parent.FullName;
					if (Directory.Exists(parentDirectory) && Directory.GetFileSystemEntries(parentDirectory).Length == 0)
					{
						Directory.Delete(parentDirectory, true);
					}
				}
				catch (System.Exception e)
				{
					Debug.LogWarning(e);
				}
			}
			catch (System.Exception e)
			{
				Debug.LogWarningFormat("Unable to delete {0}, {1}", Application.persistentDataPath, e);
			}

			ExitApplicationControl.GlobalForceQuit();
		}
	}
}
