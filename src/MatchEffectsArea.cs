using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.effects;
using solnerex.core.data.composition;
using UnityEngine;

/// <summary>
/// Plays one match effect for a card: Play instantiates the effect config under this object,
/// placed where an override transform for the card says, configures it from the card, and marks
/// the area Completed once the config's BlockDuration has passed.
/// </summary>
public class MatchEffectsArea : MonoBehaviour, hydra.match.effects.IPlayEffects
{
	private MatchEffectConfig config;
	private DataComposition card;
	private readonly Dictionary<DataComposition, GlobalTransform> overrideTransforms = new Dictionary<DataComposition, GlobalTransform>();

	public bool Completed { get; private set; }

	public void Init(MatchEffectConfig config, DataComposition card)
	{
		this.config = config;
		this.card = card;
	}

	public void AddOverrideTransformPair(DataComposition card, GlobalTransform transform)
	{
		overrideTransforms[card] = transform;
	}

	/// <summary>
	/// configure, when given, is called with the card and the new effect instance before it plays.
	/// </summary>
	public void Play(Action<DataComposition, GameObject> configure)
	{
		MatchEffectConfig instance = Instantiate(config, transform);
		GlobalTransform place;
		if (overrideTransforms.TryGetValue(card, out place))
		{
			place.ApplyToTransform(instance.transform);
		}
		foreach (IConfigurableEffect effect in instance.GetComponentsInChildren<IConfigurableEffect>())
		{
			effect.Configure(card);
		}
		if (configure != null)
		{
			configure(card, instance.gameObject);
		}
		StartCoroutine(block(instance.BlockDuration));
	}

	private IEnumerator block(float duration)
	{
		yield return new WaitForSeconds(duration);
		Completed = true;
	}

	public bool EffectsComplete
	{
		get { return Completed; }
	}
}
