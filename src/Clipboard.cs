using System.Threading;
using UnityEngine;
using System;

/// <summary>
/// Clipboard Management class contains functions to set and retrieve clipboard text on Android.
/// All operation are executed on the Android Activity thread: 
/// so convenient operation like these :
///	void Update()
///	{
///		var text = Clipboard.GetText();
///	}
/// Works as expected.
/// </summary>
public static class Clipboard
{
	/// <summary>
	/// Set the clipboard text on the Android platform to newText.
	/// This method  uses a runable to invoke the clip manager.
	/// In order to do the clip in byte data form (Eg. Images), a handler thread is needed.  
	/// For reference see http://stackoverflow.com/questions/17584811/android-copy-to-clipboard/17584890#17584890
	/// </summary>
	/// <param name="newText">The text value to set on the clip.</param>
	/// <param name="forceSynchronous">If set to <c>true</c> force synchronous execution.</param>
	public static void SetText( string newText, bool forceSynchronous = false )
	{
		// Written by the UI-thread runnable and polled by the calling thread when forceSynchronous
		// is set.
		bool clipboardSet = false;

		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// The activity is disposed inside the runnable's finally, not by this method, because
			// the runnable still uses it after SetText returns.
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			    {
					try
					{
						using (var clipboardManager = activity.Call<AndroidJavaObject>("getSystemService", "clipboard"))
						{
							if (clipboardManager != null)
							{
								using (var clipClass = new AndroidJavaClass("android.content.ClipData"))
								{
									if (clipClass != null)
									{
										using (AndroidJavaObject clip = clipClass.CallStatic<AndroidJavaObject>("newPlainText", "text/plain", newText))
										{
											clipboardManager.Call("setPrimaryClip", clip);
										}
									}
								}
							}
							else
							{
								Debug.LogError("Unable to get clipboardService");
							}
						}
					}
					finally
					{
						activity.Dispose();
						// Set in finally so a synchronous caller stops waiting even if setting the
						// clip throws.
						clipboardSet = true;
					}
			}));

			// There may still be a couple of frames before the clipboard is set if it's queued by the Unity
			// framework on the UI thread. To force the issue, we can make this call synchronous by using the
			// context manager:
			if( forceSynchronous )
			{
				// Sleeps in 1 ms steps, blocking the calling thread until the UI thread has run
				// the runnable.
				while (!clipboardSet)
				{
					System.Threading.Thread.Sleep(1);
				}
			}
		}

		// Unity iOS doesn't let us get or set the clipboard text. A plugin exists on the asset store; however,
		// since Safari requires the native dialog to access the clipboard, this is not useful in our scenario.
	}

	/// <summary>
	/// Gets the text stored on the clip asynchronously.
	/// For retrieval, the clip data is converted to text and passed to the callback *if the clipboard does not contain 
	/// text data, the callback will be passed a value of string.Empty*
	/// </summary>
	/// <param name="callback">The action to invoke once the primary clip text is determined.</param>
	public static void GetTextAsync( Action<string> callback )
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
				{
					// Stays null when the service, the clip or its first item is missing; only an
					// item with no text gives string.Empty.
					string pasteText = null;
					try
					{
						using (var clipboardManager = activity.Call<AndroidJavaObject>("getSystemService", "clipboard"))
						{
							if (clipboardManager != null)
							{
								using (AndroidJavaObject clip = clipboardManager.Call<AndroidJavaObject>("getPrimaryClip"))
								{
									if (clip != null)
									{ //clip will be null if clipboard was empty
										using (AndroidJavaObject item = clip.Call<AndroidJavaObject>("getItemAt", 0))
										{
											if (item != null)
											{
												using (AndroidJavaObject text = item.Call<AndroidJavaObject>("getText"))
												{
													if (text != null)
													{
														pasteText = text.Call<string>("toString");
													}
													else
													{
														pasteText = string.Empty;
													}
												}
											}
										}
									}
								}
							}
							else
							{
								Debug.LogError("Unable to get clipboardService");
							}
						}
					}
					finally
					{
						activity.Dispose();
						// The callback always runs, even after an exception, and it runs on the
						// Android UI thread rather than the caller's.
						callback(pasteText);
					}
			}));
		}
		// Unity iOS doesn't let us get or set the clipboard text (for decent reasons).
		// A plugin exists on the asset store, but since it forces the SMS keyboard to
		// popup, it's essentially unusable for our purposes
	}


	/// <summary>
	/// Gets the text stored on the clip synchronously.
	/// </summary>
	/// <returns> The text retrieved from the clipboard, guaranteeing never to return null. </returns>
	public static string GetText()
	{
		string retVal = null;

		//To force to task to be synchronous, lock and wait.
		var localLock = new object();
		// The lock is taken before the request is queued so the pulse cannot come before Wait
		// starts listening; Wait releases the lock while it blocks.
		lock( localLock )
		{
			GetTextAsync( (clipboard) =>
			             {
							lock( localLock )
							{
								retVal = clipboard;
								Monitor.Pulse( localLock );		//unlock the main thread
							}
			             }
						);

			Monitor.Wait( localLock );	//wait in this thread until monitor is pulsed by the other thread
		}

		// A null from the async path becomes string.Empty, so this method never returns null.
		return retVal == null ? string.Empty: retVal; //guarantee to return a string.
	}
}
