/*
 * Exposes a stamina count and a pending count from two nullable integer attributes, treating
 * missing values as zero. It also derives a maximum from the current, original and modifier
 * values.
 */
using System;

using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.attributes;
using hydra.attributes;

public class StaminaData : VersionedDataComponent {

	public StaminaData(ReadOnlyAttributes attributes)
		: this(attributes.GetAttribute<int?>(HydraAttributes.HydraStaminaGemCount),
		attributes.GetAttribute<int?>(HydraAttributes.HydraPendingProphecies)) {
	}

	public StaminaData(ReadOnlyAttribute<int?> attr, ReadOnlyAttribute<int?>
		pendingAttr) {
		// Both attributes are required; the other constructor looks them up by key and passes them
		// here.
		if (attr == null || pendingAttr == null) {
			throw new ArgumentNullException();
		}

		attribute = attr;
		this.pendingAttr = pendingAttr;
	}

	public int Pending {
		get {
			return pendingAttr.Value != null ? pendingAttr.Value.Value : 0;
		}
	}

	public int Current {
		get {
			return attribute.Value != null ? attribute.Value.Value : 0;
		}
	}

	public int Max {
		get {
			var current = attribute.Value != null ? attribute.Value.Value : 0;
			var original = attribute.OriginalValue != null ? attribute.OriginalValue.Value : 0;
			var mod = attribute.ModValue != null ? attribute.ModValue.Value : 0;
			// Max is the largest of current, original, and current minus the modifier. For
			// example, current 2, original 3 and mod -2 give max(2, 3, 4) = 4.
			return UnityEngine.Mathf.Max(current, original, current - mod);
		}
	}

	public override ulong Version
	{
		get
		{
			var result = base.Version;
			result += attribute.Version;
			result += pendingAttr.Version;
			return result;
		}
	}

	private readonly ReadOnlyAttribute<int?> attribute;
	private readonly ReadOnlyAttribute<int?> pendingAttr;
}
