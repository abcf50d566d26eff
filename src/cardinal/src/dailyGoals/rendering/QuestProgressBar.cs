/*
 * Labels and animates a quest's progress bar, then dispatches QuestProgressBarFilled from this
 * transform so an ancestor list can count finished bars. The animation runs from modelChanged or
 * onEnable when a model exists and the object is active: it pops the bar at the previous progress,
 * then animates to the current progress.
 */
using System.Collections;
using cardinal.src.dailyGoals.data;
using cardinal.src.profile;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.ui.ugui;
using solnerex.core.util;
using solnerex.core.util.Instantiation;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dailyGoals.rendering
{
	[RequireComponent(typeof(XpBarToastProgressFill))]
	public class QuestProgressBar : Subscriber<GuildQuestData>
	{
		[SerializeField] private Text text;
		
		[SerializeField] private GameObject onCompletePrefab;
		
		protected override void modelChanged()
		{
			text.text = L.LT("guild.quest.progress.label", model.Quest.CurrentProgress,model.Quest.MaxProgress);
			
			animateIfNeeded();
		}

		protected override void onEnable()
		{
			base.onEnable();

			animateIfNeeded();
		}

		private void animateIfNeeded()
		{
			if(model!=null && isActiveAndEnabled)
			{
				StartCoroutine(animateBar());
			}
		}
		
		private IEnumerator animateBar()
		{
			ExperienceInfo info = new ExperienceInfo();
			
			// A negative previous progress is not used; the bar pops at the current value, since
			// the unchecked uint cast would turn a negative into a huge number.
			if(model.Quest.PreviousProgress<0)
			{
				info.CurrentXP = unchecked((uint)model.Quest.CurrentProgress);
			}
			else
			{
				info.CurrentXP = unchecked((uint)model.Quest.PreviousProgress);
			}
			info.NextLevelMinXP = unchecked((uint)model.Quest.MaxProgress);
			info.LevelMinXP = 0;
				
			var fill = GetComponent<XpBarToastProgressFill>();
			
			yield return fill.Pop(info);
			
			InputManager input = InputManager.Find();
			
			//If the progress needs updating, update it
			bool animatingProgress = false;
			
			// E.g. previous 3, current 5, max 10: the bar pops at 3, then animates to 5; equal
			// values skip this step.
			if(info.CurrentXP != model.Quest.CurrentProgress)
			{
				animatingProgress = true;
				
				ExperienceInfo updatedInfo = new ExperienceInfo();
			
				updatedInfo.CurrentXP = unchecked((uint)model.Quest.CurrentProgress);
				updatedInfo.NextLevelMinXP = unchecked((uint)model.Quest.MaxProgress);
				updatedInfo.LevelMinXP = 0;
				
				var enumerator = fill.UpdateBarForQuest(updatedInfo, data.GetOne<QuestProgressData>()); //Use sparingly, for transitions between quests
				
				while(enumerator.MoveNext())
				{
					yield return enumerator.Current;
					
					// A new press ends the animation early, but the event below is still
					// dispatched.
					if(input.AnyPressStarted)
					{
						break;
					}
				}
			}

			//If the quest is complete or the progress was animated, notify the list.
			if (model.Quest.CurrentProgress == model.Quest.MaxProgress && onCompletePrefab != null)
			{
				transform.DispatchEvent(new QuestProgressBarFilled(onCompletePrefab, model));
			}
			else if(animatingProgress)
			{
				transform.DispatchEvent(new QuestProgressBarFilled(onCompletePrefab, model));
			}	
		}
	}
}
