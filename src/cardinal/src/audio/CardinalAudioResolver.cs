/*
 * Supplies audio clips for AudioToolkit items. Resolve first loads the clip reference from
 * Resources, with resourceFolder prefixed when it is set. If that fails, it falls back to an
 * already completed AssetManager request keyed by the reference's file name, and it logs the
 * reason when neither source yields a clip. GetAssetRequests collects AssetManager requests for
 * the clip sub-items of an audio item, following item-mode sub-items recursively. The AssetManager
 * is looked up in Start; without it, only Resources loading works.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core._3rdParty.AudioToolkit;
using solnerex.core;
using solnerex.core.bundles;
using System.Linq;
using System.IO;

namespace cardinal.src.audio
{
	public class CardinalAudioResolver : MonoBehaviour, solnerex.core._3rdParty.AudioToolkit.AudioToolkit.IResolver
	{
		[SerializeField]
		private string resourceFolder = string.Empty;
		private AssetManager bundles = null;

		private void Start()
		{
			if(!solnerex.core.Finder.TryFind<AssetManager>(out bundles))
			{
				Debug.LogError("Unable to find AssetManager!");
			}
		}

		public void Resolve(AudioSubItem item)
		{
			var clipRef = item.ClipReference;

			if (string.IsNullOrEmpty(clipRef))
			{
				item.Clip = null;
			}
			else
			{
				if (string.IsNullOrEmpty(resourceFolder) == false)
				{
					clipRef = string.Format("{0}/{1}", resourceFolder, clipRef);
				}

				item.Clip = Resources.Load<AudioClip>(clipRef);

				// lookup in prebundled assets
				if (item.Clip == null && bundles != null && bundles.Initialized)
				{
					var assetName = clipRefToAssetName(item);

					var request = bundles.Get<AudioClip>(assetName, RequestPriority.Normal);

					if(request == null)
					{
						Debug.LogError(string.Format("[AudioController] {0} not found in bundles", assetName));
					}
					else if(string.IsNullOrEmpty(request.Error) == false)
					{
						Debug.LogError(string.Format("[AudioController] Error loading bundle {0} - {1}", assetName, request.Error));
					}
					else if(request.Completed == false)
					{
						Debug.LogError("[AudioController] Sound was not preloaded and thus could not be played: " + assetName);
					}
					else
					{
						item.Clip = request.Asset;

						if(item.Clip == null)
						{
							Debug.LogWarning("[AudioController] AudioClip missing for " + assetName);
						}
					}

				}
			}
			
			if (item.Clip == null)
			{
				Debug.LogWarning("[AudioController] Could not load audio reference:" + clipRef);
			}
		}

		public void GetAssetRequests(string audioID, IList<AssetRequest<AudioClip>> clips)
		{
			addClips(AudioController.GetAudioItem(audioID), clips);
		}

		private void addClips(AudioItem item, IList<AssetRequest<AudioClip>> clips)
		{
			// Without an AssetManager nothing is collected, and a null item adds nothing.
			if (item == null || bundles == null)
				return;

			foreach (var si in item.subItems)
			{
				var type = si.SubItemType;

				switch (type)
				{
					case AudioSubItemType.Clip:
					{
						var clipReq = bundles.Get<AudioClip>(clipRefToAssetName(si), RequestPriority.Normal);
						// Requests that report an error are left out, while pending ones are still
						// added.
						if (clipReq != null && string.IsNullOrEmpty(clipReq.Error))
						{
							clips.Add(clipReq);
						}
						break;
					}
					case AudioSubItemType.ItemMode:
					{
						// recursively find asset requests in mode items
						addClips(AudioController.GetAudioItem(si.ItemModeAudioID), clips);
						break;
					}
				}
			}
		}

		private string clipRefToAssetName(AudioSubItem item)
		{
			var path = item.ClipReference;

			// Only the last path segment names the bundled asset, so "sfx/ui/click" becomes
			// "click".
			if(path.Contains("/"))
			{
				path = Path.GetFileName(path);
			}

			return path;
		}
	}
}
