
using UnityEngine;
using cardinal.match;
using solnerex.core.data.composition;

public static class AnimationUtil {
	public static void Play(AnimationWithDirection anim) {
		Play(anim.Animation, anim.Clip, anim.Reverse);
	}

	/// <summary>
	/// Reverse playback starts at the end (normalizedTime 1) with speed -1; Sample applies the
	/// first frame immediately instead of next update.
	/// </summary>
	public static void Play(Animation animation, AnimationClip clip, bool reverse) {
		AnimationState state = animation[clip.name];
		if(reverse) {
			state.speed = -1;
			state.normalizedTime = 1;
		} else {
			state.speed = 1;
			state.normalizedTime = 0;
		}

		animation.Play(clip.name);
		animation.Sample();
	}

	/// <summary>
	/// Leaves the clip posed at its start (forward) or end (reverse) and disabled, so it no longer
	/// overrides other values.
	/// </summary>
	public static void Reset(Animation animation, AnimationClip clip, bool reverse) {
		AnimationState state = animation[clip.name];

		state.enabled = true;
		state.weight = 1;

		// set the proper end value for the given clip
		if(reverse) {
			state.normalizedTime = 1;
		} else {
			state.normalizedTime = 0;
		}

		// force the clip to sample at the defined end point
		animation.Sample();

		// disable animation state, letting ecs drive
		state.enabled = false;
	}

	/// <summary>
	/// Whether the animator has a parameter of the given name.
	/// </summary>
	public static bool HasParameter(Animator animator, string name) {
		int hash = Animator.StringToHash(name);
		foreach(AnimatorControllerParameter parameter in animator.parameters) {
			if(parameter.nameHash == hash) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// How long a presented card stays up: its game text read at a fixed time a character, plus a
	/// keyword's worth when keywords count and it has any, never under the minimum length.
	/// </summary>
	public static float GetPresentDuration(IDataComposition card, bool countKeywords) {
		int length = 0;
		CardGameText text;
		if(card.TryGetOne(out text) && text.GameText != null) {
			length += text.GameText.Length;
		}
		HydraKeywordData keywords;
		if(countKeywords && card.TryGetOne(out keywords) && !string.IsNullOrEmpty(keywords.KeywordText)) {
			length += MagicNumbers.PRESENT_KEYWORD_LENGTH;
		}
		length = Mathf.Max(length, MagicNumbers.PRESENT_MINIMUM_DELAY_LENGTH);
		return Mathf.Max(length * MagicNumbers.PRESENT_DELAY_PER_CHARACTER, MagicNumbers.PRESENT_MINIMUM_DURATION);
	}
}
