/*
 * Changes the severity of log entries passed by reference, turning an error, assert or exception
 * into a warning when its message is listed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.util;

namespace cardinal.src.util
{
	/// <summary>
	/// Downgrade identified log messages to warnings.
	/// </summary>
	public class CardinalLogProcessor : LogProcessor
	{
		[SerializeField]
		private List<string> downgradeToWarning = new List<string>();

		#region implemented abstract members of LogProcessor

		public override void ProcessLog(ref string logString, ref string stackTrace, ref UnityEngine.LogType type)
		{
			switch(type)
			{
				case LogType.Error:
				case LogType.Assert:
				case LogType.Exception:
				// List.Contains compares whole strings, case-sensitively, so a partial or
				// differently cased message keeps its original type.
				if (downgradeToWarning.Contains(logString))
				{
					type = LogType.Warning;
				}
				break;
			}
		}

		#endregion
	}
}
