using UnityEngine;
using System.Collections.Generic;
using solnerex.core.animation.paths;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

/// <summary>
/// Moves cards from their initial poses to where the layers below put them, each along its own
/// curve after its own delay. Curve i moves card i; a null curve leaves its card alone. When there
/// is one curve more than cards, the last one moves every other card of initial. Until Play, the
/// moved cards are held at their initial poses.
/// </summary>
public class CardPathsAnimation : RenderRequester
{
	private MatchCardLayer layer;
	private IDictionary<DataComposition, VisibilityConfiguration> initial;
	private readonly Dictionary<DataComposition, PathAnimator> paths = new Dictionary<DataComposition, PathAnimator>();
	private readonly Dictionary<DataComposition, float> delays = new Dictionary<DataComposition, float>();
	/// <summary>
	/// NaN marks "not started".
	/// </summary>
	private float startTime = float.NaN;
	private float duration;

	public bool Completed { get { return !float.IsNaN(startTime) && Time.time - startTime >= duration; } }

	public override int Layer
	{
		get
		{
			return (int)layer;
		}
	}

	public void Init(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, IList<DataComposition> cards, AnimationClip[] curves)
	{
		Init(layer, initial, cards, null, curves);
	}

	public void Init(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, IList<DataComposition> cards, IDictionary<DataComposition, float> delays, AnimationClip[] curves)
	{
		this.layer = layer;
		this.initial = initial;
		for (int i = 0; i < cards.Count; ++i)
		{
			float delay;
			addPath(cards[i], curves[i], delays != null && delays.TryGetValue(cards[i], out delay) ? delay : 0);
		}
		if (curves.Length > cards.Count)
		{
			foreach (DataComposition card in initial.Keys)
			{
				if (!cards.Contains(card)) { addPath(card, curves[cards.Count], 0); }
			}
		}
	}

	private void addPath(DataComposition card, AnimationClip curve, float delay)
	{
		if (curve == null || !initial.ContainsKey(card)) { return; }
		PathAnimator path = gameObject.AddComponent<PathAnimator>();
		path.Clip = curve;
		path.StartTransform = initial[card].Transform;
		paths[card] = path;
		delays[card] = delay;
		duration = Mathf.Max(duration, delay + curve.length);
	}

	public void Play()
	{
		startTime = Time.time;
	}

	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		float elapsed = float.IsNaN(startTime) ? 0 : Time.time - startTime;
		foreach (KeyValuePair<DataComposition, PathAnimator> entry in paths)
		{
			VisibilityConfiguration config;
			if (!cards.TryGetValue(entry.Key, out config)) { continue; }
			entry.Value.EndTransform = config.Transform;
			config.Transform = entry.Value.GetTransformAtTime(Mathf.Max(0, elapsed - delays[entry.Key]));
		}
	}
}
