/*
 * Moves one card along a path animator's path and makes it visible for a scaled length of time.
 * Init stores the animator and card and sets Duration to the path's own duration times the scale.
 * Play records the start time. Each updateCards call turns the elapsed time into a fraction and
 * samples the path at that fraction of its own duration. It also shows the card, disables its
 * collider and marks it not at rest.
 */
using UnityEngine;
using System.Collections.Generic;
using hydra.match;
using solnerex.core.animation.paths;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using cardinal.renderer.configData;

class AttackAnimationArea : RenderRequester
{
	private float percent = 0;
	/// <summary>
	/// NaN means the animation has not started, so updateCards does nothing until Play sets a real
	/// time.
	/// </summary>
	private float startTime = float.NaN;
	private float pathDuration = float.NaN;
	private PathAnimator pathAnimator;
	private DataComposition card;

	public bool Complete { get { return percent >= 1; } }
	public float Duration { get; private set; }

	public AttackAnimationArea() : base() { }

	public override int Layer
	{
		get
		{
			return 3;
		}
	}

	// used to set the duration
	public void Init(PathAnimator pathAnimator, DataComposition card, float scale)
	{
		this.pathAnimator = pathAnimator;
		this.card = card;

		this.pathDuration = pathAnimator.GetDuration();
		this.Duration = pathDuration * scale;
	}

	// play 
	public void Play()
	{
		if (this.pathAnimator == null || this.card == null)
		{
			throw new System.InvalidOperationException("AttackAnimationArea has not been initialized.");
		}

		this.startTime = Time.time;
	}

	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		if (!float.IsNaN(this.startTime))
		{
			float elapsedTime = Time.time - this.startTime;
			// The fraction is not clamped, so Complete turns true once elapsed time reaches
			// Duration.
			percent = elapsedTime / Duration;

			// Sampling at pathDuration times the fraction stretches the path over the scaled
			// Duration. For example, pathDuration 1, scale 2 and 1 second elapsed give percent 0.5
			// and pathTime 0.5.
			float pathTime = this.pathDuration * percent;
			GlobalTransform trans = this.pathAnimator.GetTransformAtTime(pathTime);

			VisibilityConfiguration config = getConfig(cards, card);
			config.Transform = trans;
			config.Show = true;
			config.GetOne<ColliderData>().ColliderDisabled = true;
			config.GetOne<CardAnimationData>().AtRest = false;
		}
	}
}
