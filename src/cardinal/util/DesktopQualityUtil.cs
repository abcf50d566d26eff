/*
 * Picks a desktop quality tier from hardware that Unity's SystemInfo reports. GetDefaultSetting
 * rates the processor from its core count and clock speed. It rates graphics from a table of
 * device IDs when the vendor matches, and from video memory size for other vendors or for IDs not
 * in the table. It keeps the lower of the two ratings. On a 4K screen it drops the result by one
 * more tier unless the result is already VeryLow. Each step logs its choice with an
 * ::AutoQuality:: prefix.
 */
using hydra.enums;
using solnerex.core.video;

namespace cardinal.util
{
	public static class DesktopQualityUtil
	{
		/// <summary>
		/// Rates the CPU from processorFrequency in MHz. Fewer than two cores or under 1400 gives
		/// Low, under 2000 gives Medium, and anything else gives High. For example, 4 cores at 1800
		/// give Medium. It never returns VeryLow.
		/// </summary>
		private static QualitySetting getProcessor()
		{
			QualitySetting quality;
			if (UnityEngine.SystemInfo.processorCount < 2 || UnityEngine.SystemInfo.processorFrequency < 1400)
			{
				quality = QualitySetting.Low;
			}
			else if (UnityEngine.SystemInfo.processorFrequency < 2000)
			{
				quality = QualitySetting.Medium;
			}
			else
			{
				quality = QualitySetting.High;
			}
			
			UnityEngine.Debug.LogFormat("::AutoQuality:: Desktop Processor = {0} based on SystemInfo(processorCount = {1}, processorFrequency = {2})",
				quality, UnityEngine.SystemInfo.processorCount, UnityEngine.SystemInfo.processorFrequency);

			return quality;
		}

		/// <summary>
		/// Rates graphics from graphicsMemorySize in megabytes. Below 512 is VeryLow, exactly 512
		/// is Low, 513 to 999 is Medium, and 1000 or more is High. For example, 768 gives Medium
		/// and 1024 gives High.
		/// </summary>
		private static QualitySetting getDefaultGraphics()
		{
			QualitySetting quality;
			if (UnityEngine.SystemInfo.graphicsMemorySize < 512)
			{
				quality = QualitySetting.VeryLow;
			}
			else if (UnityEngine.SystemInfo.graphicsMemorySize == 512)
			{
				quality = QualitySetting.Low;
			}
			else if (UnityEngine.SystemInfo.graphicsMemorySize < 1000)
			{
				quality = QualitySetting.Medium;
			}
			else
			{
				quality = QualitySetting.High;
			}

			UnityEngine.Debug.LogFormat("::AutoQuality:: Desktop Graphics = {0} based on SystemInfo.graphicsMemorySize = {1})",
				quality, UnityEngine.SystemInfo.graphicsMemorySize);

			return quality;
		}

		/// <summary>
		/// Looks up the graphics device ID in fixed groups, each group mapping to one tier.
		/// </summary>
		private static QualitySetting getIntelGraphics()
		{
			QualitySetting quality;
			// Only decides whether the ID-based log line is written. An unknown ID has already
			// logged its own warning and result.
			bool match = true;
			switch(UnityEngine.SystemInfo.graphicsDeviceID)
			{
				case 0x0042:
				case 0x0046:
				case 0x0102:
				case 0x0106:
				case 0x010a:
				case 0x0112:
				case 0x0116:
				case 0x0122:
				case 0x0126:
				case 0x0152:
				case 0x0156:
				case 0x015a:
				case 0x0162:
				case 0x0166:
				case 0x016a:
				case 0x0402:
				case 0x0406:
				case 0x040a:
				case 0x040b:
				case 0x040e:
				case 0x0412:
				case 0x0416:
				case 0x041a:
				case 0x041b:
				case 0x041e:
				case 0x0422:
				case 0x0426:
				case 0x042a:
				case 0x042b:
				case 0x042e:
				case 0x0a02:
				case 0x0a06:
				case 0x0a0a:
				case 0x0a0b:
				case 0x0a0e:
				case 0x0a12:
				case 0x0a16:
				case 0x0a1a:
				case 0x0a1b:
				case 0x0a1e:
				case 0x0a22:
				case 0x0a26:
				case 0x0a2a:
				case 0x0a2b:
				case 0x0a2e:
				case 0x0d02:
				case 0x0d06:
				case 0x0d0a:
				case 0x0d0b:
				case 0x0d0e:
				case 0x0d12:
				case 0x0d16:
				case 0x0d1a:
				case 0x0d1b:
				case 0x0d1e:
				case 0x0d22:
				case 0x0d26:
				case 0x0d2a:
				case 0x0d2b:
				case 0x0d2e:
				case 0x1602:
				case 0x1606:
				case 0x160a:
				case 0x160b:
				case 0x160d:
				case 0x160e:
				case 0x1612:
				case 0x1616:
				case 0x161a:
				case 0x161b:
				case 0x161d:
				case 0x161e:
				case 0x1626:
				case 0x162a:
				case 0x162d:
				case 0x162e:
				case 0x1632:
				case 0x1636:
				case 0x163a:
				case 0x163b:
				case 0x163d:
				case 0x163e:
				case 0x22b0:
				case 0x22b1:
				case 0x22b2:
				case 0x22b3:
				case 0x2982:
				case 0x2983:
				case 0x2a02:
				case 0x2a03:
				case 0x2a12:
				case 0x2a13:
				case 0x2a42:
				case 0x2a43:
				case 0x2e02:
				case 0x2e03:
				case 0x2e12:
				case 0x2e13:
				case 0x2e22:
				case 0x2e23:
				case 0x2e32:
				case 0x2e33:
				case 0x2e42:
				case 0x2e43:
				case 0x2e92:
				case 0x2e93:
				quality = QualitySetting.VeryLow;
				break;
				case 0x5916:
				quality = QualitySetting.Low;
				break;
				case 0x1622:
				case 0x162b:
				case 0x1902:
				case 0x1906:
				case 0x190a:
				case 0x190b:
				case 0x190e:
				case 0x1912:
				case 0x1916:
				case 0x191a:
				case 0x191b:
				case 0x191d:
				case 0x191e:
				case 0x1921:
				case 0x192a:
				case 0x192b:
				quality = QualitySetting.Medium;
				break;
				case 0x1926:
				case 0x1927:
				case 0x193b:
				case 0x193d:
				quality = QualitySetting.High;
				break;
				// An unlisted ID falls back to the memory-size rating, which logs its own result.
				default:
				match = false;
				UnityEngine.Debug.LogWarningFormat("::AutoQuality:: Unknown Intel.GraphicsDeviceID = 0x{0}", UnityEngine.SystemInfo.graphicsDeviceID.ToString("X4"));
				quality = getDefaultGraphics();
				break;
			}

			if (match)
			{
				UnityEngine.Debug.LogFormat("::AutoQuality:: Desktop Graphics = {0} based on Intel.GraphicsDeviceID = 0x{1} (SystemInfo.graphicsMemorySize = {2})",
					quality, UnityEngine.SystemInfo.graphicsDeviceID.ToString("X4"), UnityEngine.SystemInfo.graphicsMemorySize);
			}

			return quality;
		}

	    public static QualitySetting GetDefaultSetting()
		{
			var processor = getProcessor();
			QualitySetting graphics;
			switch(UnityEngine.SystemInfo.graphicsDeviceVendorID)
			{
				case 0x8086: // Intel
				graphics = getIntelGraphics();
				break;
				default:
				graphics = getDefaultGraphics();
				break;
			}
			QualitySetting quality;
            // Keeps the smaller enum value, the weaker rating. For example, processor High and
            // graphics Medium give Medium. On a tie the processor value is used, and it is the
            // same.
            if (graphics < processor)
			{
				quality = graphics;
			}
			else
			{
				quality = processor;
			}
			// Decrementing steps to the previous enum value, so Medium becomes Low. VeryLow is the
			// floor and is only warned about.
			if (ScreenResolutionUtil.Is4K)
			{
				if (quality > QualitySetting.VeryLow)
				{
					QualitySetting original = quality;
					quality--;
					UnityEngine.Debug.LogFormat("::AutoQuality:: Dropping quality from {0} to {1} because of 4K resolution.", original, quality);
				}
				else
				{
					UnityEngine.Debug.LogWarningFormat("::AutoQuality:: 4K resolution detected, but quality is already {0}.", quality);
				}
			}
			UnityEngine.Debug.LogFormat("::AutoQuality:: Desktop Quality = {0}", quality);
			return quality;
		}
	}
}
