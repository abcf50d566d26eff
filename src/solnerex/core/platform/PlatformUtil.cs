using System;
using System.Linq;
using UnityEngine;

namespace solnerex.core.platform
{
	/// <summary>
	/// Answers platform questions through the game's IPlatformUtil, the class marked [PlatformUtil],
	/// created on first use.
	/// </summary>
	public static class PlatformUtil
	{
		private static IPlatformUtil instance;

		private static IPlatformUtil Instance
		{
			get
			{
				if (instance == null)
				{
					Type type = typeof(PlatformUtil).Assembly.GetTypes()
						.Single(t => t.IsDefined(typeof(PlatformUtilAttribute), false));
					instance = (IPlatformUtil)Activator.CreateInstance(type, true);
				}
				return instance;
			}
		}

		public static uint CurrentPlatform
		{
			get { return Instance.CurrentPlatform; }
		}

		public static string CurrentPlatformAsString
		{
			get { return Instance.CurrentPlatformAsString; }
		}

		public static uint DefaultPlatform
		{
			get { return Instance.DefaultPlatform; }
		}

		/// <summary>
		/// The screen's diagonal in inches, from its pixel size and DPI.
		/// </summary>
		public static float GetDiagonalScreenSize()
		{
			float width = Screen.width;
			float height = Screen.height;
			return Mathf.Sqrt(width * width + height * height) / ScreenResolution.DPI;
		}

		/// <summary>
		/// Whether the program runs in a web browser.
		/// </summary>
		public static bool IsWebGL
		{
			get { return Application.platform == RuntimePlatform.WebGLPlayer; }
		}
	}
}
