/*
 * Shows a quest offer as one rendered choice per slot and drives an Animator from the offer's
 * state. modelChanged binds each slot to the matching choice and wires the slot's button to
 * SlotClicked, which passes the index to SelectChoice on the model. dirtyUpdate then fires
 * "present", or "choose" plus the selected index. Hover flags change only while choices are
 * presented.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.ui.ugui;
using solnerex.core.util.Instantiation;

namespace cardinal.src.dailyGoals
{	
	using data;
	using rendering;
	
	[RequireComponent(typeof(Animator))]
	public class QuestOfferSlotSubscriber : VersionedSubscriber< QuestOfferData > 
	{
		[SerializeField] private SubscriptionProvider questRenderer;

		[SerializeField] private Transform[] choiceSlots;
		
		private Animator animator;
		
		protected override void start ()
		{
			animator = GetComponent<Animator>();
		}

		protected override void modelChanged ()
		{
			//for the number of choices, add the option to each frame
			if(model.Choices.Length >= choiceSlots.Length)
			{
				// Extra choices beyond the slot count are not shown, e.g. 3 slots and 4 choices
				// shows choices 0 to 2; fewer choices than slots fills nothing and logs an error.
				for(int i=0;i<choiceSlots.Length;i++)
				{
					var slotGo = GameObjectUtil.Instantiate(questRenderer, choiceSlots[i]);
					slotGo.Data = model.Choices[i];
					
					slotGo.ConfigureAnchor(RectTransformAnchorPreset.FullStretch());

					//configure the button to dispatch the choice
					Button choiceButton = choiceSlots[i].GetComponentInChildren<Button>();

					if(choiceButton != null)
					{
						// Copied so each lambda keeps its own index; capturing i would make every
						// button pass the loop's final value.
						int currentIndex = i; 
						choiceButton.onClick.AddListener(()=>SlotClicked(currentIndex));
					}
				}
			}
			else
			{
				Debug.LogError("Insufficient display slots available for quest choice!");
			}
		}
		
		protected override void dirtyUpdate()
		{
			switch(model.CurrentOfferState)
			{
				case QuestOfferData.OfferState.PresentChoices:
				
					if(model.IsAutomaticChoice)
					{
						model.SelectChoice(0);
					}
					else
					{
						animator.SetTrigger("present");
					}

					break;
				case QuestOfferData.OfferState.SelectionMade:
					// The trigger name is built from the index, e.g. index 2 fires "choose2".
					animator.SetTrigger("choose"+model.SelectedIndex);
					
					//make sure that no frames are highlighted - prevents states from lingering
					if(!model.IsAutomaticChoice)
					{
						for(int i=0;i<choiceSlots.Length;i++)
						{
							setHoverState(choiceSlots[i], false);
						}
					}
					break;
			}
		}
		
		public void SlotClicked(int index)
		{
			model.SelectChoice(index);
		}
		
		public void TransformEntered(Transform target)
		{
			if(model.CurrentOfferState ==QuestOfferData.OfferState.PresentChoices)
			{
				setHoverState(target, true);
			}
		}
		
		public void TransformExited(Transform target)
		{
			if(model.CurrentOfferState ==QuestOfferData.OfferState.PresentChoices)
			{
				setHoverState(target,false);
			}
		}
		
		private void setHoverState(Transform target, bool state)
		{
			for(int i=0;i<choiceSlots.Length;i++)
			{
				if(choiceSlots[i] == target)
				{
					// The bool name uses the slot's position, e.g. the second slot sets "hover1";
					// a target not in choiceSlots changes nothing.
					animator.SetBool("hover"+i,state);
					break;
				}
			}
		}
		
		private void presentationComplete()
		{
            model.AcknowledgePresentationComplete();
		}
	}
}
