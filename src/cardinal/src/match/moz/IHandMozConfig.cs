/*
 * Settings for a hand return animation: a curve and a duration.
 */
using UnityEngine;

namespace cardinal.src.match.moz
{
	public interface IHandMozConfig
	{
		AnimationCurve ReturnCurve { get; }
		float ReturnDuration { get; }
	}
}
