/*
 * Runs a LoadAsyncData over the given data sets. While it is incomplete, it logs a warning every
 * logInterval seconds naming the types still uninitialized. The first frame only records the start
 * time, so the first warning comes one interval later. A zero or negative interval disables
 * logging. Progress queries pass straight through to the wrapped load.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using solnerex.core.commands;
using solnerex.core.data.async;
using UnityEngine;

namespace cardinal.src.data.async
{
	public class LoadAsyncDataWithLogging : Command
	{
		private readonly float logInterval;
		private readonly HashSet<IAsyncData> datas;
		private readonly LoadAsyncData load;
		
		private float lastLog = float.NaN;
		private StringBuilder sb = null;

		public LoadAsyncDataWithLogging(float logInterval, params IAsyncData[] datas)
		{
			this.logInterval = logInterval;
			this.datas = new HashSet<IAsyncData>(datas);
			this.load = new LoadAsyncData(datas);
		}

		public int Total { get { return load.Total; } }
		public int Remaining { get { return load.Remaining; } }
		public float GetPercent() { return load.GetPercent(); }

		protected override IEnumerator execute()
		{
			CommandUtil.Execute(load);
			while (!load.Completed)
			{
				logIfNeeded();
				yield return null;
			}
		}
		
		private void logIfNeeded()
		{
			if (logInterval > 0)
			{
				if (float.IsNaN(lastLog))
				{
					lastLog = Time.time;
				}
				else if (Time.time - lastLog >= logInterval)
				{
					lastLog = Time.time;
					log();
				}
			}
		}
		
		private void log()
		{
			// Initialized entries are removed for good, so each warning lists only what is still
			// pending and the set shrinks over time.
			datas.RemoveWhere(initialized);
			if (sb == null)
				sb = new StringBuilder();
			else
				sb.Length = 0;
			foreach (var data in datas)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				sb.Append(data.GetType().Name);
			}
			Debug.LogWarning("LoadAsync waiting on " + sb);
		}
		
		private bool initialized(IAsyncData data) { return data.Initialized; }
	}
}
