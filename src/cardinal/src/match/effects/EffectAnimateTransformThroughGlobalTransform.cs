/*
 * Render-layer effect that moves a configured card's child transform away from its
 * renderer-supplied global transform to a fixed global transform set in the inspector, then back.
 * Configure stores the card and the start time. Each updateCards call then measures the time
 * elapsed since Configure and walks five phases: step 1 delay, step 1 blend, step 2 delay, step 2
 * blend, done. The result is applied to animatedChild. Nothing moves until Configure has received
 * a non-null card and that card appears in the dictionary passed in.
 */
using UnityEngine;

using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.util;

/// <summary>
/// Animates between the original global transform (2 steps) and a supplied one (step 1): useful when changing the parent position of an object, and retaining its original place in relation to siblings
/// </summary>
namespace cardinal.src.match.effects
{
	public class EffectAnimateTransformThroughGlobalTransform : RenderRequester, IConfigurableEffect
	{
		[SerializeField]
		private Transform animatedChild;

		#region Step 1

		[SerializeField]
		private float step1Duration = 1f;
		[SerializeField]
		private float step1Delay;
		[SerializeField]
		[LimitedCurve]
		private AnimationCurve step1Curve = AnimationCurve.Linear(0, 0, 1, 1);

		[SerializeField]
		private Vector3 globalPosition = Vector3.zero;
		[SerializeField]
		private Vector3 globalScale = Vector3.one;
		[SerializeField]
		private Vector3 globalRotation = Vector3.zero;

		/// <summary>
		/// The target is rebuilt from the serialized position, scale and Euler rotation on every
		/// read, so inspector edits take effect during playback.
		/// </summary>
		private GlobalTransform globalTransform
		{
			get
			{
				return new GlobalTransform(globalPosition, globalScale, Quaternion.Euler(globalRotation));
			}
		}

		#endregion

		#region Step 2

		[SerializeField]
		private float step2Delay;
		[SerializeField]
		private float step2Duration = 1f;
		[SerializeField]
		[LimitedCurve]
		private AnimationCurve step2Curve = AnimationCurve.Linear(0, 0, 1, 1);

		#endregion
		private DataComposition card;
		private bool configured = false;
		/// <summary>
		/// startTime is NaN before Configure, and the configured flag keeps updateCards from using
		/// it until then.
		/// </summary>
		private float startTime = float.NaN;
		/// <summary>
		/// Holds a readable label of the current phase and its progress, for inspection.
		/// </summary>
		public string DebugInfo = string.Empty;

		void IConfigurableEffect.Configure(DataComposition card)
		{
			this.card = card;
			configured = this.card != null;
			startTime = Time.time;
		}

		/// <summary>
		/// Reset runs when the component is added or reset in the editor, and defaults the animated
		/// child to this object's own transform.
		/// </summary>
		private void Reset()
		{
			animatedChild = transform;
		}

		public override int Layer
		{
			get
			{
				return 4;
			}
		}

		protected override void updateCards(System.Collections.Generic.IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			VisibilityConfiguration config;
			if (configured && animatedChild != null && cards.TryGetValue(card, out config))
			{
				var globalized = config.Transform;

				// For example, with step1Delay 0.5, step1Duration 1, step2Delay 0.25 and
				// step2Duration 1, an elapsed time of 1.0 leaves 0.5 after the delay, which is
				// step 1 at 50%. An elapsed time of 2.0 leaves 0.5 after step 1 and 0.25 after the
				// step 2 delay, which is step 2 at 25%.
				float elapsed = Time.time - startTime;

				if (step1Delay > 0 && elapsed < step1Delay)
				{
					// still delaying. Stick at the initial value
					DebugInfo = string.Format("Step 1 Delay {0:0.00}/{1:0.00}", elapsed, step1Delay);
					globalized = config.Transform;
				}
				else
				{
					// Max(0, …) stops a negative delay from adding time. The phase that follows
					// only runs when its duration is greater than zero, so a zero duration skips
					// that phase without dividing by zero.
					elapsed -= Mathf.Max(0, step1Delay);

					//compute at step 1
					if (step1Duration > 0 && elapsed < step1Duration)
					{
						float normalized = elapsed / step1Duration;

						globalized = GlobalTransform.Lerp(config.Transform, globalTransform, step1Curve.Evaluate(normalized));
						DebugInfo = string.Format("Step 1: {0}%", Mathf.FloorToInt(normalized * 100));
					}
					else
					{
						// From here on, elapsed is measured from the end of step 1.
						elapsed -= Mathf.Max(0, step1Duration);

						//delay for step 2
						if (step2Delay > 0 && elapsed < step2Delay)
						{
							// still delaying. Stick at the intermediate value
							DebugInfo = string.Format("Step 2 Delay {0:0.00}/{1:0.00}", elapsed, step2Delay);
							globalized = globalTransform;
						}
						else
						{
							elapsed -= Mathf.Max(0, step2Delay);

							//compute at step 2
							if (step2Duration > 0 && elapsed < step2Duration)
							{
								// Step 2 runs the blend in reverse, from the fixed target back to
								// the renderer's current transform.
								float normalized = elapsed / step2Duration;
								globalized = GlobalTransform.Lerp(globalTransform, config.Transform, step2Curve.Evaluate(normalized));

								DebugInfo = string.Format("Step 2: {0}%", Mathf.FloorToInt(normalized * 100));
							}
							else
							{
								//done
								globalized = config.Transform;
								DebugInfo = "Done";
							}

						}
					}
				}

				// The transform is applied on every update, including after "Done", so the child
				// keeps following the renderer's transform once the animation ends.
				globalized.ApplyToTransform(animatedChild);
			}
		}
	}
}
