/*
 * Moves the attacking card from a start transform to an end transform along an animation curve.
 * The constructor derives a speed scale from the distance between the points. Execute builds a
 * path animator, attaches an AttackAnimationArea, and exposes Duration and the animator. It then
 * destroys the previous command's animator object, plays the animation and waits until it
 * completes. This command's own animator object is left in place for the caller to destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using solnerex.core.animation.paths;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.match.effects;

namespace hydra.match.commands
{
	public class AttackAnimationCommand : Command
	{
		public float Duration { get; private set; }
		public PathAnimator pathAnimator { get; private set; }

		private readonly string name;
		private readonly DataComposition attacker;
		private readonly GlobalTransform startPoint;
		private readonly GlobalTransform endPoint;
		private readonly AnimationClip curve;
		private readonly AttackAnimationCommand previous;
		private readonly float scale;

		public AttackAnimationCommand(DataComposition attacker, GlobalTransform startPoint,  GlobalTransform endPoint, AnimationClip curve, AttackAnimationCommand previous, float defaultDistance)
		{
			this.name = curve.name;
			this.attacker = attacker;
			this.startPoint = startPoint;
			this.endPoint = endPoint;
			this.curve = curve;
			this.previous = previous;

			// The scale is the distance relative to the default distance. For example, a distance
			// of 3 with a default of 6 gives scale 0.5, so a 1-second path plays in 0.5 seconds.
			float percentageOfDefaultDistance = Vector3.Distance(startPoint.position, endPoint.position) / defaultDistance;
			scale = percentageOfDefaultDistance;
		}

		protected override IEnumerator execute()
		{
			pathAnimator = CardAnimatorFactory.Get(name, startPoint, endPoint, curve);
			AttackAnimationArea animArea = pathAnimator.gameObject.AddComponent<AttackAnimationArea>();

			animArea.Init(pathAnimator, attacker, scale);
			Duration = animArea.Duration;

			// The previous command must already have executed, because its pathAnimator is only
			// set during execute.
			if (previous != null)
				Object.Destroy(previous.pathAnimator.gameObject);

			animArea.Play();
			while (!animArea.Complete)
			{
				yield return null;
			}
		}
	}
}
