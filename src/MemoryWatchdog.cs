/*
 * Watches managed memory on low-memory devices and frees memory when usage passes a moving
 * threshold or when Android reports memory pressure. Start launches the WatchMemory coroutine only
 * on memory min-spec devices, and always registers an Android callback proxy. The proxy's callback
 * and the coroutine share one static flag. When the coroutine sees the flag set or usage over the
 * threshold, it raises OnMemoryWarningResolution, waits for FreeMemoryCommand, clears the flag,
 * and raises the threshold.
 */
using UnityEngine;
using System;
using System.Collections;
using solnerex.core.commands;

public sealed class MemoryWatchdog : MonoBehaviour
{

	#region Constant

	public const int LOW_CPU_FREQUENCY = 1500;
	public const int MIN_CPU_FREQUENCY = 1500;
	public const int LOW_CORE_COUNT = 2;

	private const long bytesInMebibyte = 1024 * 1024;
	private const long preferedBufferSize = 10 * 1024 * 1024;
	private const int lowMemoryMB = 768;

	#endregion

	#region Global

	/// <summary>
	/// Written by the Android trim callback and read and cleared by the coroutine, so it is
	/// volatile.
	/// </summary>
	private static volatile bool receivedSystemMemoryWarning;
	public delegate void MemoryWarningCallback( );

	#endregion

	#region Member

	[SerializeField]
	private bool forceMinSpec;

	public event Action OnMemoryWarningResolution;

	private long memValley;

	private long currentMemoryUsage;
	/// <summary>
	/// Starts at 10 MiB, so the first check trips as soon as the managed heap exceeds that.
	/// </summary>
	private long maxMemory = preferedBufferSize;

	#endregion

	#region Public

	public bool isMemoryMinSpecDevice()
	{
		return forceMinSpec || SystemInfo.systemMemorySize < lowMemoryMB;
	}

	public bool IsCpuMinSpecDevice()
	{
		bool isMinSpec = false;
		// Both must hold: a device below 1500 MHz with four cores, or a fast dual-core device, is
		// not min-spec.
		isMinSpec = SystemInfo.processorFrequency < MIN_CPU_FREQUENCY && SystemInfo.processorCount <= LOW_CORE_COUNT;
		return isMinSpec;
	}

	#endregion

	#region Private

	void Start()
	{
		if(isMemoryMinSpecDevice())
		{
			StartCoroutine(WatchMemory());
		}
		// The receiver is registered even when WatchMemory was not started, and then the flag it
		// sets is never read.
		using ( AndroidJavaClass unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
		{
			using( AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" ) )
			{
				activity.Call( "addMemoryReceiver", new AndroidMemoryProxy() );
			}
		}
	}

	[MonoPInvokeCallback( typeof( MemoryWarningCallback ) )]
	private static void SystemMemoryWarning()
	{
		receivedSystemMemoryWarning = true;
	}

	private IEnumerator WatchMemory()
	{
		while( Application.isPlaying )
		{
			currentMemoryUsage = GC.GetTotalMemory( false );
			if (currentMemoryUsage > maxMemory || receivedSystemMemoryWarning)
			{
				if( OnMemoryWarningResolution != null )
				{
					OnMemoryWarningResolution();
				}
				// Yielding the command's coroutine delays the re-measurement below until the
				// cleanup has finished.
				yield return CommandUtil.Execute( new FreeMemoryCommand() );
				receivedSystemMemoryWarning = false;

				memValley = GC.GetTotalMemory( false );
				Debug.LogWarning( string.Format( "Recieved Memory Warning at {0}b", memValley ) );
				// Example: if 50 MiB remain after cleanup, the next warning fires above 60 MiB.
				maxMemory = memValley + preferedBufferSize;
			}

			yield return null;
		}
	}

	private class AndroidMemoryProxy : AndroidJavaProxy
	{
		private enum MemoryLevel
		{
			TRIM_MEMORY_BACKGROUND = 40,
			TRIM_MEMORY_COMPLETE = 80,
			TRIM_MEMORY_MODERATE = 60,
			TRIM_MEMORY_RUNNING_CRITICAL = 15,
			TRIM_MEMORY_RUNNING_LOW = 10,
			TRIM_MEMORY_RUNNING_MODERATE = 5,
			TRIM_MEMORY_UI_HIDDEN = 20
		}

		public AndroidMemoryProxy() : base( "solnerex.core.android.IMemoryReceiver" ) { }

		/// <summary>
		/// Called by the Java side through the IMemoryReceiver interface; the level is only logged,
		/// and every level sets the same flag.
		/// </summary>
		void onTrimMemory( int level )
		{
			Debug.LogWarningFormat( "Received Android memory warning at level: {0}", EnumUtil.GetName<MemoryLevel>( level ) );
			SystemMemoryWarning();
		}
	}

	#endregion
}
