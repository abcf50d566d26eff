/*
 * A coroutine command that fades one or more FadableCameras. It sets CoverColor every frame and
 * sets CoverPercent to an eased value between fromCoverPercent and toCoverPercent over duration
 * seconds of Time.time. After the loop it always writes the final percent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.commands;
using UnityEngine;

namespace solnerex.core.ui.camera.commands
{
	public class CameraFade : Command
	{
		private readonly FadableCamera[] cameras;

		private readonly Color color;

		private readonly float fromCoverPercent;

		private readonly float toCoverPercent;

		private readonly float duration;

		/// <summary>
		/// Called as easing(from, to, t) with t clamped to 0..1. Its result is written straight
		/// into CoverPercent.
		/// </summary>
		private readonly Func<float, float, float, float> easing;

		public CameraFade(FadableCamera camera, Color color, float fromCoverPercent, float toCoverPercent, float duration, Func<float, float, float, float> easing) : base()
		{
			this.cameras = new FadableCamera[]{camera};
			this.color = color;
			this.fromCoverPercent = fromCoverPercent;
			this.toCoverPercent = toCoverPercent;
			this.duration = duration;
			this.easing = easing;
		}

		public CameraFade(IEnumerable<FadableCamera> cameras, Color color, float fromCoverPercent, float toCoverPercent, float duration, Func<float, float, float, float> easing) : base()
		{
			// ToArray copies the sequence, so later changes to the caller's collection do not
			// affect the fade.
			this.cameras = cameras.ToArray();
			this.color = color;
			this.fromCoverPercent = fromCoverPercent;
			this.toCoverPercent = toCoverPercent;
			this.duration = duration;
			this.easing = easing;
		}

		protected override IEnumerator execute()
		{
			float startTime = Time.time;
			// A duration of zero or less skips the animation, and the loop below applies the end
			// state in the same frame.
			if (duration > 0 && cameras.Length > 0)
			{
				while (Time.time < startTime + duration)
				{
					// For example, with duration 2 started at 5.0 and Time.time at 6.0, t is 0.5,
					// and a linear easing from 0 to 1 gives 0.5.
					var p = easing(fromCoverPercent, toCoverPercent, Mathf.Clamp01((Time.time - startTime) / duration));
					for (int j=0;j<cameras.Length;j++)
					{
						var cam = cameras[j];
						cam.CoverColor = color;
						cam.CoverPercent = p;
					}
					yield return null;
				}
			}
			// Frames rarely land exactly on the end time, so this sets toCoverPercent exactly.
			for (int j=0;j<cameras.Length;j++)
			{
				var cam = cameras[j];
				cam.CoverColor = color;
				cam.CoverPercent = toCoverPercent;
			}
		}
	}
}
