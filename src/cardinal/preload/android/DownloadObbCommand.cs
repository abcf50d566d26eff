namespace cardinal.preload.android
{
	using System.Collections;
	using UnityEngine;

	class DownloadObbCommand : solnerex.core.commands.Command
	{
		private readonly string url;
		private readonly string outPath;
		public float Progress { get; private set; }

		public DownloadObbCommand(string url, string outPath)
		{
			this.url = url;
			this.outPath = outPath;
		}

		protected override IEnumerator execute()
		{
			if (url.Contains("file://"))
			{
				Debug.Log("Local request");
				string localPath = url.Replace("file:///", string.Empty); 

				using (var localFileStream = new System.IO.FileStream(localPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
				    long contentLength = localFileStream.Length;
					using (var fileStream = new System.IO.FileStream(outPath + ".part", System.IO.FileMode.Create, System.IO.FileAccess.Write))
					{
						var buffer = new byte[32 * 1000];

						int bytesRead = -1;
						int totalBytes = 0;

						// This loop never yields, so the local copy completes within one step of
						// the coroutine.
						do
						{
							bytesRead = localFileStream.Read(buffer, 0, buffer.Length);

							if (bytesRead > 0)
							{
								fileStream.Write(buffer, 0, bytesRead);
							}

							totalBytes += bytesRead;

							Debug.Log(contentLength);

							this.Progress = Mathf.Clamp01((float)totalBytes / contentLength);

						} while (bytesRead > 0);
					}
				}
			}
			else
			{
				Debug.Log("Firing Web Request: " + url);

				var webRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
			
				webRequest.Proxy = null;
				webRequest.KeepAlive = true;
				webRequest.Method = "GET";
				webRequest.AllowAutoRedirect = true;
				webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(
					System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
				webRequest.PreAuthenticate = false;
				
				using (var response = webRequest.GetResponse())
				{				
					var cL = response.Headers.Get("Content-Length");

					int ContentLength = 1;

					// TryParse writes 0 when the header is missing or unparsable, so Progress then
					// clamps to 1 as soon as bytes arrive.
					int.TryParse(cL, out ContentLength);


					using (var dataStream = response.GetResponseStream())
					{						
						using (var fs = System.IO.File.Create(outPath + ".part"))
						{
							var buffer = new byte[32 * 1000];

							int bytesRead = -1;
							int totalBytes = 0;

							do
							{
								bytesRead = dataStream.Read(buffer, 0, buffer.Length);

								if (bytesRead > 0)
								{
									fs.Write(buffer, 0, bytesRead);
								}

								totalBytes += bytesRead;

								Debug.Log((float)totalBytes);

								this.Progress = Mathf.Clamp01((float)totalBytes / ContentLength);

								// One read of up to 32,000 bytes per frame.
								yield return null;

							} while (bytesRead > 0);

							
						}
					}
				}
			}

			// File.Move throws if the destination exists, so the old file is deleted first.
			if (System.IO.File.Exists(outPath))
			{
				System.IO.File.Delete(outPath);
			}
			System.IO.File.Move(outPath + ".part", outPath);

			Debug.Log("Finishing command");

			 // Each remount call is followed by a frame yield before the next step.
			 Obb.ForceUnityRemountOfObb();
             Debug.Log("OBB1");
			 yield return null;

             Debug.Log("OBB2");
			 Obb.ForceUnityNormalRemountOfObb();
			 yield return null;  
			Debug.Log("Finishing");			
		}
	}
}
