/*
 * Animates an experience toast bar whose fill is held only in the Animator's ProgressValue float.
 * Pop snaps the bar to the starting info, records that info and turns on HotEdgeOn. UpdateBarForXP
 * or UpdateBarForQuest then tween from the Animator's current value to the new fill. Each runs
 * TweenExperienceBar inline, so one coroutine drives the whole sequence. They switch HotEdgeOn off
 * once their final tween ends.
 */
using System.Collections;
using UnityEngine;
using solnerex.core.util;

public class XpBarToastProgressFill : MonoBehaviour
{	
	public bool UpdatingXpBar { get; private set; }
			
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private float showBeforeMovingTime = 0f;
	[SerializeField]
	private float showAfterMovingTime = 1f;
	[SerializeField]
	private float fillDurationMin = 0.5f;
	[SerializeField]
	private float fillDurationMax = 2f;
	[SerializeField, LimitedCurve]
	private AnimationCurve curve = AnimationCurve.Linear(0f, 1f, 0f, 1f);

	/// <summary>
	/// Assigned only in Pop, so UpdateBarForXP compares levels against the info given to the latest
	/// Pop.
	/// </summary>
	private cardinal.src.profile.ExperienceInfo previousInfo;
	private string progressValue = "ProgressValue";
	private string hotEdgeValue = "HotEdgeOn";

	public IEnumerator Pop(cardinal.src.profile.ExperienceInfo info)
	{
		previousInfo = info;	
		SetExperienceBarLength(info.GetFillBarPercent());		
		yield return new WaitForSeconds(showBeforeMovingTime);
		animator.SetBool(hotEdgeValue, true);
	}

	public IEnumerator UpdateBarForXP(cardinal.src.profile.ExperienceInfo updatedInfo, cardinal.src.profile.rendering.IProgressBarEventReceiver levelUpRenderer)
	{	
		UpdatingXpBar = true;
		IEnumerator animateXPToastBar = null;

		animator.SetBool("IsMaxLevel", false); // This lets us change between two graphical representations for showing the user they have maxed out their account xp level.

		// The level went up, so the old level is finished by filling the bar to 1 first.
		if (updatedInfo.Level > previousInfo.Level)
		{
            animateXPToastBar = TweenExperienceBar(previousInfo.GetFillBarPercent(), 1f);
			                               
			while (animateXPToastBar.MoveNext()) yield return animateXPToastBar.Current;
			
			// At max level the bar stays full; otherwise it empties so the new level fills from 0.
			if(updatedInfo.IsMaxLevel)
			{
				SetExperienceBarLength(1f);
				animator.SetBool("IsMaxLevel", true);
			}
			else
			{
				SetExperienceBarLength(0f);
			}

			levelUpRenderer.ProgressFull(updatedInfo);
		}

		// Starting from the Animator value continues from wherever the bar was left: 0 after a
		// level-up, 1 at max level, or the Pop fill otherwise.
		animateXPToastBar = TweenExperienceBar(animator.GetFloat(progressValue), updatedInfo.GetFillBarPercent());
        
		while (animateXPToastBar.MoveNext()) yield return animateXPToastBar.Current;

		animator.SetBool(hotEdgeValue, false);

        yield return new WaitForSeconds(showAfterMovingTime);

		UpdatingXpBar = false;
	}
	
	public IEnumerator UpdateBarForQuest(cardinal.src.profile.ExperienceInfo updatedInfo, cardinal.src.profile.rendering.IProgressBarEventReceiver levelUpRenderer)
	{        
		IEnumerator animateXPToastBar = null;
		animateXPToastBar = TweenExperienceBar(animator.GetFloat(progressValue), updatedInfo.GetFillBarPercent());

		while (animateXPToastBar.MoveNext()) yield return animateXPToastBar.Current;

		animator.SetBool(hotEdgeValue, false);

		yield return new WaitForSeconds(showAfterMovingTime);

		// Only an exactly full bar (1f) reports ProgressFull, and only after the closing wait.
		if (updatedInfo.GetFillBarPercent() == 1f)
		{
			levelUpRenderer.ProgressFull(updatedInfo);
		}
	}

	private IEnumerator TweenExperienceBar(float start, float end) 
	{
		// Mathf.Lerp clamps its fraction. With the defaults, a fill of 0.25 lasts 0.5 + 0.25 × 1.5
		// = 0.875 s, a full fill lasts 2 s, and a shrinking bar lasts 0.5 s.
		float duration = Mathf.Lerp(fillDurationMin, fillDurationMax, end - start);
		
		for (float t = 0f; t < 1f; t += Time.deltaTime / duration)
		{						
            SetExperienceBarLength(Mathf.Lerp(start, end, curve.Evaluate(t)));
			yield return null;
		}
		
		// The loop stops once t reaches 1 without evaluating it, so the exact end value is set
		// here.
		SetExperienceBarLength(end);			
	}

	public void Hide()
	{
		animator.SetBool(hotEdgeValue, false);
		animator.SetTrigger("Fade");	
	}

	#region XP Bar Updating

	private void SetExperienceBarLength(float length)
	{
		animator.SetFloat(progressValue, length);
	}

	#endregion
}
