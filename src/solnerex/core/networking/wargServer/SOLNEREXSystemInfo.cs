using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace solnerex.core.networking.wargServer
{
	/// <summary>
	/// The facts about this device and process that the client sends the gateway with its session
	/// request.
	/// </summary>
	public sealed class SOLNEREXSystemInfo
	{
		public void FillParameters(IDictionary<string, string> parameters)
		{
			parameters["OS"] = RuntimeInformation.OSDescription;
			parameters["Architecture"] = RuntimeInformation.OSArchitecture.ToString();
			parameters["Runtime"] = RuntimeInformation.FrameworkDescription;
			parameters["ProcessorCount"] = Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture);
			parameters["Language"] = CultureInfo.CurrentUICulture.Name;
		}
	}
}
