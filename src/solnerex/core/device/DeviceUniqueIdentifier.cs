using UnityEngine;
using System;

namespace solnerex.core.device
{
	public static class DeviceUniqueIdentifier
	{
		/// <summary>
		/// Holding var for ID function.
		/// </summary>
		/// <value>Value initialized by SystemInfo first time Id is called.</value>
		private static string id;

		/// <summary>
		/// Gets the system info identifier, patched to use GUID on Android and in emulated environments.
		/// </summary>
		/// <value>The identifier.</value>
		public static string ID
		{
			get
			{
				// Cached after the first read. PlayerPrefs keep the value across launches.
				if( string.IsNullOrEmpty( id ) )
				{
					// On Android, or when running under Wine, a random GUID replaces
					// SystemInfo.deviceUniqueIdentifier.
					var useGuid = ( Application.platform == RuntimePlatform.Android ) || CoreUtils.RunningInWine();

					// A stored ID always wins. The default is kept only when nothing was saved,
					// and it is then persisted.
					id = PlayerPrefs.GetString( "DeviceID", !useGuid ? SystemInfo.deviceUniqueIdentifier : Guid.NewGuid().ToString() );
					PlayerPrefs.SetString( "DeviceID", id );
				}
				
				return id;
			}
		}
	}
}
