/*
 * Shows a silence effect prefab while the model has the Silence suppress effect and its keyword
 * data has no added keywords; without keyword data the effect never shows. modelChanged caches the
 * keyword data, and version adds that data's Version to the base version, so a keyword change also
 * changes the version this subscriber reports.
 */
using UnityEngine;

public class SilenceEffect : VersionedSubscriber<HydraSuppressEffectData>
{
	[SerializeField]
	GameObject effectPrefab;

	GameObject effect;

	cardinal.src.data.HydraEntityKeywordData keywordData;

	#region implemented abstract members of VersionedSubscriber

	protected override void modelChanged()
	{
		base.modelChanged();

		keywordData = model.TryGetOne<cardinal.src.data.HydraEntityKeywordData>();
	}

	protected override void dirtyUpdate()
	{
		if (model.Has(hydra.enums.SuppressEffects.Silence) && keywordData != null && !keywordData.HasAddedKeywords)
		{
			if (effect == null)
			{
				effect = GameObjectUtil.Instantiate<GameObject>(effectPrefab, transform);
			}
		}
		else if (effect != null)
		{
			GameObjectUtil.Destroy(effect);
			effect = null;
		}
	}

	protected override ulong version
	{
		get
		{
			return base.version + (ulong)((keywordData != null) ? (long)keywordData.Version : 0);
		}
	}

	#endregion
	
}
