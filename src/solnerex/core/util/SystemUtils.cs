using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace solnerex.core.util
{
	/// <summary>
	/// Provide copy/paste functionality to the system clipboard.
	/// </summary>
	[Obsolete("Use static Clipboard class for interacting with clipboard")]
	public static class SystemUtils
	{
		private static PropertyInfo mSystemCopyBuffer;

		/// <summary>
		/// Looks up GUIUtility's non-public static systemCopyBuffer property once and caches it. A
		/// null lookup result is not cached, so a failed lookup is retried on each call.
		/// </summary>
		private static PropertyInfo GetSystemCopyBufferProperty()
		{
			if(mSystemCopyBuffer == null)
			{
				Type guiUtilityType = typeof(GUIUtility);
				// get internal property
				mSystemCopyBuffer = guiUtilityType.GetProperty( "systemCopyBuffer",
				                                               BindingFlags.Static | BindingFlags.NonPublic );
			}
			
			return mSystemCopyBuffer;
		}
		
		/// <summary>
		/// Get/Set data in clipboard as a string.
		/// </summary>
		public static string clipboard
		{
			get { return GUIUtility.systemCopyBuffer; }
			set { GUIUtility.systemCopyBuffer = value; }
		}
		
	}
}
