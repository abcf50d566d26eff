/*
 * Drives one quest item's dismiss button and its on/off animation. The Dismiss animator flag
 * follows the model's Dismissable value, and a click raises QuestDismissClicked only while the
 * quest is dismissable. HideQuest and ShowNewQuest return coroutines that set the QuestOff flag
 * and wait until an animation event reports the matching shown state.
 */
using System.Collections;
using cardinal.src.dailyGoals.data;
using solnerex.core.data.composition;
using solnerex.core.events;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
	public class QuestDismissController : VersionedSubscriber<QuestDismissableData>
	{
		Animator myAnimator;
		bool questShown = true;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out myAnimator);	
		}

		override protected void dirtyUpdate()
		{
			myAnimator.SetBool("Dismiss", model.Dismissable);
		}

		public void DismissQuest()
		{
			if (model != null && model.Dismissable)
			{
				transform.DispatchEvent(new QuestDismissClicked(Data));
			}
		}

		public Coroutine HideQuest()
		{
			return StartCoroutine(waitForShown(false));
		}

		public Coroutine ShowNewQuest(DataComposition newQuest)
		{
			// Rebinds the surrounding item to the new quest before the show animation starts.
			GetComponentInParent<SubscriptionProvider>().Data = newQuest;
			return StartCoroutine(waitForShown(true));
		}

		private IEnumerator waitForShown(bool desiredShown)
		{
			myAnimator.SetBool("QuestOff", !desiredShown);
			while (questShown != desiredShown)
			{
				yield return null;
			}
		}

		//Called from animation!
		public void Event_QuestOffDone()
		{
			questShown = false;
		}

		//Called from animation!
		public void Event_QuestOnDone()
		{
			questShown = true;
		}
	}
}
