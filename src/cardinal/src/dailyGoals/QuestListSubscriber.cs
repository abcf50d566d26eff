using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cardinal.data;
using UnityEngine.UI;
using cardinal.src.dailyGoals.data;
using cardinal.src.audio;
using cardinal.src.dialogs;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.localization;

namespace cardinal.src.dailyGoals
{
	/// <summary>
	/// Builds the quest list in two passes (new and automatically granted quests first, then the
	/// rest) and closes its dialog once every counted progress bar has reported a fill.
	/// </summary>
	public class QuestListSubscriber : Subscriber<SimpleListComponent<DataComposition> >
	{
		[SerializeField] private SubscriptionProvider offerSlotPrefab;
		[SerializeField] private SubscriptionProvider inProgressSlotPrefab;
		[SerializeField] private SubscriptionProvider newSlotPrefab;
		[SerializeField] private SubscriptionProvider rewardSlotPrefab;
		[SerializeField] private SubscriptionProvider grantedSlotPrefab;
		[SerializeField] private SubscriptionProvider stinger; 
		[SerializeField] private AnimatedPrompt prompt;

		[SerializeField] private float completedQuestClickthroughDelay = 0.5f;
		[SerializeField] private float completedQuestAutocloseDelay = 10f;
		
		private Transform cachedTransform = null;	
		private InputManager input;
		private IClickConfig clickConfig;
		/// <summary>
		/// Count of in-progress and complete slots whose bars still have to report
		/// QuestProgressBarFilled; the dialog closes when it reaches zero.
		/// </summary>
		private int waitingForFills = 0;
		
		private struct Quest
		{
			public SubscriptionProvider prefab;
			public DataComposition data;
		}

		//Since the the list going in may have a different slot setup than the output, store references to the quest info displayed in each slot.
		private Dictionary<int,Quest> questSlotDictionary = new Dictionary<int, Quest>();

		//Keep track of instantiated prefabs
		private Dictionary<int,GameObject> listItemSlotDictionary = new Dictionary<int, GameObject>();
		
		private bool anyQuestComplete;
		/// <summary>
		/// Frame number of the last press that counted as a click, so a click can be matched to the
		/// same frame as AnyPressEnded.
		/// </summary>
		private int lastClickFrame = -1;

		void Awake()
		{
			cachedTransform = transform;
			cachedTransform.AddListener<QuestProgressBarFilled>(questProgressBarFilled);
		}

		protected override void start ()
		{
			base.start ();

			Finder.FindOrThrow(out input);
			clickConfig = input.GetComponent<IClickConfig>();
			input.AddListener<PressEndedEvent>(handlePressEnded);
		}

        protected override void onDestroy()
		{
			cachedTransform.RemoveListener<QuestProgressBarFilled>(questProgressBarFilled);
		}

		private void questProgressBarFilled(QuestProgressBarFilled evt)
		{
			// Stops the event here so ancestors above the list do not also handle it.
			evt.StopBubbling();
			bool hasProgressed = false;
			//Find the index associated with the quest data that was submitted in the event
			foreach(var kvp in questSlotDictionary)
			{
				GuildQuestData qData;

				//if quest is guild reward
				if(kvp.Value.data.TryGetOne(out qData))
				{
					//match the quest data with the guild to product the key
					if(qData.Quest.ID == evt.quest.Quest.ID)
					{
						//if the quest was completed and the complete prefab has been set
						if(qData.State == GuildQuestData.DisplayState.Complete && evt.prefab != null)
						{
							//destroy the object
							Destroy(listItemSlotDictionary[kvp.Key]);
							//instantiate the new object
							var newGo = GameObjectUtil.Instantiate(evt.prefab.GetComponent<SubscriptionProvider>(), transform);
							newGo.Data = kvp.Value.data;
							//put in place
							newGo.transform.SetSiblingIndex(kvp.Key);
							//store the new object
							listItemSlotDictionary[kvp.Key] = newGo.gameObject;
						}

						// A match counts even when no swap happens, so each matching event lowers
						// the fill counter once.
						hasProgressed = true;
						break;
					}
				}
			}

			if(hasProgressed)
			{
				waitingForFills--;
				
				// An event with no matching slot leaves the counter unchanged. Extra events after
				// zero push it negative, and the dialog never closes from them again.
				if(waitingForFills==0)
				{
					if(anyQuestComplete)
					{
						StartCoroutine(waitForInputAndClose());
					}
					else
					{
						closeDialog();
					}
				}
			}
		}

		private void handlePressEnded(PressEndedEvent evt)
		{
			if(ClickUtil.IsClick(evt.Press,clickConfig))
			{
				lastClickFrame = Time.frameCount;
			}
		}

		private bool clickThisFrame
		{
			get	{ return lastClickFrame == Time.frameCount; }
		}

		private IEnumerator waitForInputAndClose()
		{
			float startTime = Time.time;

			// Keeps waiting until a press ends with a click on this same frame, after the
			// clickthrough delay (0.5 s by default) has passed. The autoclose delay (10 s by
			// default) ends the wait regardless.
			while(!input.AnyPressEnded || !clickThisFrame || startTime+completedQuestClickthroughDelay>Time.time)
			{
				yield return null;

				if(startTime + completedQuestAutocloseDelay < Time.time)
				{
					break;
				}
			}

			closeDialog();
		}

		private void closeDialog()
		{
			// Does nothing if no ancestor implements IDialog.
			IDialog dialog = cachedTransform.GetMonoInterfaceOnAncestor<IDialog>();
			
			if(dialog != null)
			{
				dialog.Close();
			}
		}

		protected override void modelChanged ()
		{
			// Every model change starts another coroutine. Earlier slots are not removed, and the
			// dictionaries are overwritten by slot index.
			StartCoroutine(populateContents());
		}
		
		private IEnumerator populateContents()
		{
			// Reset before counting, because only Complete and InProgress guild quests add pending
			// fills below.
			waitingForFills = 0;
			anyQuestComplete = false;
			
			List<Quest> newQuests = new List<Quest>(); 
			List<Quest> oldQuests = new List<Quest>(); 
			
			//Instantiate children
			for ( int i = 0; i < model.List.Count; i++ )
			{
				Quest q = new Quest{data=model.List[i],prefab=null};
				
				//determine the correct prefab to create
				//if the quest is not completed but has a list of quests
				QuestOfferData offerData;
				// Automatic offers go with the new quests so they show first; offers the player
				// must choose go with the old ones.
				if(q.data.TryGetOne(out offerData))
				{
					if(offerData.IsAutomaticChoice)
					{
						q.prefab = grantedSlotPrefab;
						newQuests.Add(q);
					}
					else
					{
						q.prefab = offerSlotPrefab;
						oldQuests.Add(q);
					}
				}
				else
				{
					GuildQuestData guildData;
					if(q.data.TryGetOne(out guildData))
					{
						if(guildData.ExternalContent == GuildQuestData.Wrapper.GrantedReward)
						{
							q.prefab = rewardSlotPrefab;
							oldQuests.Add(q);
						}
						else
						{
							// Complete quests use the in-progress prefab so the bar can animate to
							// full. The filled event then swaps in the completed slot.
							switch(guildData.State)
							{
								case GuildQuestData.DisplayState.Complete:
									q.prefab = inProgressSlotPrefab;
									anyQuestComplete = true;
									waitingForFills++;
									break;
								case GuildQuestData.DisplayState.New:
									q.prefab = newSlotPrefab;
									break;
								case GuildQuestData.DisplayState.InProgress:
									q.prefab = inProgressSlotPrefab;
									waitingForFills++;
									break;
							}
					
							if(guildData.State == GuildQuestData.DisplayState.New)
							{
								newQuests.Add(q);
							}
							else
							{
								oldQuests.Add(q);
							}
						}
					}
					else
					{
						// Entries with neither offer nor guild data get no slot.
						Debug.LogError("Invalid DataComposition for Quests dialog");
					}
				}
			}
			
			//if the module has a dialog title
			if(data.Has<DialogTitleData>())
			{
				//setup and show the stinger to automatically play the animation
				SubscriptionProvider stingerInstance = Instantiate(stinger);

				stingerInstance.transform.SetParent(cachedTransform, false);
				stingerInstance.Data = data;
				
				//wait for the signal that the humper is completed
				yield return stingerInstance.GetComponent<AnimationSignal>().WaitForSignal("Unblock");
			}

			// Slot indices start at 0 and set the sibling order. Example: 2 new and 3 old quests
			// occupy slots 0-1 and then 2-4.
			int slot = 0;
			
			//for new quests
			//For each of the quests to display
			foreach(var q in newQuests)
			{
				//add to display
				slot = instantiateQuestInfo(slot, q);
			}
			
			//for old quests
			//For each of the quests to display
			foreach(var q in oldQuests)
			{
				//add to display
				slot = instantiateQuestInfo(slot, q);
			}

			//the dialog message will always be a voiceover
			DialogMessageData messageData;

			if(data.TryGetOne(out messageData))
			{
				//instance a prompt
				var instance = GameObjectUtil.Instantiate(prompt, cachedTransform);
				
				//display with options
				instance.Show(new AnimatedPrompt.Model{Text = messageData.Text, HasVO = true, AutoClose = false});
			}
		}
		
		//Create a new questslot prefab
		private int instantiateQuestInfo( int slot, Quest quest )
		{
			// Returns the next free slot index, one past the slot just filled.
			int slotNum = slot;
			//instantiate a quest slot
			
			var newGo = GameObjectUtil.Instantiate(quest.prefab, cachedTransform);
			
			newGo.Data = quest.data;
			newGo.transform.SetSiblingIndex(slotNum);
			
			//store quest info keyed to the index
			questSlotDictionary[slotNum]=quest;
			
			//store the gameobject
			listItemSlotDictionary[slotNum]=newGo.gameObject;

			//increment the slot counter
			slotNum++;
			
			//return the slot number
			return slotNum;
		}
	}
}
