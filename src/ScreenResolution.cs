/*
 * Wraps a width and height pair and computes its aspect ratio once, at construction. Static
 * members read the current screen size, the distinct full-screen modes, the last listed mode, and
 * the screen DPI with a fallback of 72. A value is equal to another ScreenResolution or to a Unity
 * Resolution when width and height match. Values sort by width first, then by height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

public struct ScreenResolution:IComparable<ScreenResolution>, IComparable
{
	public readonly int Width;
	public readonly int Height;
	
	//hackish, we just want it to report once
	//per resolution instance, but we can't put a non-static
	//field on a struct. :(
	private static bool reportedBadDPI = false;

	public ScreenResolution(int width, int height)
	{
		Width = width;
		Height = height;
		// A zero height would divide by zero, so the aspect becomes positive infinity instead. A
		// default-constructed value has an aspect of 0, since all its fields are zero.
		if(height == 0)
		{
			Aspect = float.PositiveInfinity;
		}
		else
		{
			// For example, 1920 by 1080 gives 1920 / 1080.0, about 1.778.
			Aspect = Width / (float) Height;
		}
	}
	public static IEnumerable<ScreenResolution> FullScreens
	{
		get
		{
			Resolution[] resolutions = Screen.resolutions;
			// Distinct relies on the Equals and GetHashCode overrides, so modes that differ only
			// in refresh rate collapse into one entry.
			return resolutions.Select(resToSRes).Distinct();
		}
	}

	private static ScreenResolution resToSRes(Resolution resolution) { return new ScreenResolution(resolution.width, resolution.height); }

	public static ScreenResolution Current { get { return new ScreenResolution(Screen.width, Screen.height); } }
	public static ScreenResolution Native
	{
		get
		{
			if(Screen.resolutions.Length > 0)
			{
				// Takes the last entry of Screen.resolutions. When none are listed, the result is
				// the default 0x0 value.
				return resToSRes(Screen.resolutions[Screen.resolutions.Length-1]);
			}
			return new ScreenResolution();
		}
	}

	/// <summary>
	/// Get the Device's DPI (Pixels per inch)
	/// </summary>
	public static float DPI
	{
		get
		{
			float dpi = Screen.dpi;

			// Screen.dpi reports 0 when the DPI is unknown. The warning is logged once, and a
			// later nonzero reading clears the flag so it can be logged again.
			if(dpi.Equals(0f))
			{
				if(!reportedBadDPI)
				{
					Debug.LogWarning("DPI of this device could not be detected. Defaulting to 72.");
					reportedBadDPI = true;
				}

				dpi = 72;
			}else
			{
				reportedBadDPI = false;
			} 

			return dpi;
		}
	}

	public readonly float Aspect;

	#region == equality ==
	
	/// <summary>
	/// For example, 1920x1080 hashes to 7 * 1920 + 1080 = 14520.
	/// </summary>
	public override int GetHashCode() { return 7 * Width.GetHashCode() + Height.GetHashCode(); }
	public override bool Equals(object obj)
	{
		if(obj == null)                   { return false; }
		else if(obj is ScreenResolution)  { return Equals((ScreenResolution) obj); }
		else if(obj is Resolution) { return Equals((Resolution) obj); }
		else                              { return false; }
	}

	public bool Equals(ScreenResolution other) { return other.Width == Width && other.Height == Height; }
	public  bool Equals(Resolution other) { return other.width == Width && other.height == Height; }
	                                                                      
	public static bool operator ==(ScreenResolution a, ScreenResolution b) { return a.Equals(b); }
	public static bool operator ==(ScreenResolution a, Resolution       b) { return a.Equals(b); }
	public static bool operator ==(Resolution       a, ScreenResolution b) { return b.Equals(a); }
	 
	public static bool operator !=(ScreenResolution a, ScreenResolution b) { return !a.Equals(b); }
	public static bool operator !=(ScreenResolution a, Resolution       b) { return !a.Equals(b); }
	public static bool operator !=(Resolution       a, ScreenResolution b) { return !b.Equals(a); }

	public override string ToString() { return string.Format("{0}x{1}", Width, Height); }

	#endregion

	public int CompareTo(object obj)
	{
		int result = 0;
		// Any other object, null included, leaves the result at 0, which reports the two as equal
		// in order.
		if ( obj is ScreenResolution ) { result = CompareTo((ScreenResolution)obj); }
		return result;
	}

	public int CompareTo(ScreenResolution other)
	{
		int result = 0;
		// Height only breaks ties on width, so 1280x1024 sorts before 1920x1080.
		if(result ==  0) result = Width.CompareTo(other.Width);
		if(result == 0)  result = Height.CompareTo(other.Height);
		return result;
	}
}
