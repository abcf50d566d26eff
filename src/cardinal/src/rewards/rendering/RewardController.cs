/*
 * Plays a rewards screen one page at a time. Play queues every batch's rewards, builds the first
 * page from that shared queue, then drops each batch's items in with staggered intros while its
 * stinger plays. It then waits for every item on the page to be opened before offering a next
 * button, which clears the page and builds the following one. Opening runs separately: other code
 * enqueues items into RewardsToOpenQueue, and Update starts one openFirstReward at a time, guarded
 * by openingReward, which the page loop also polls before showing a button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform;
using cardinal;
using cardinal.preferences;
using cardinal.src.dialogs;
using cardinal.src.rewards.data;
using cardinal.src.tutorials.commands;
using cardinal.src.campaign.data;
using cardinal.src.mobilePromotions;
using solnerex.core.settings;
using solnerex.core.settings.serverSettings.definitions;

using solnerex.core.session;
using solnerex.core.ui.ugui.button;
using solnerex.core.localization;


namespace cardinal.src.rewards.rendering
{
	public class RewardController : MonoBehaviour
	{
		[SerializeField]
		private RewardFactory            factory;
		[SerializeField]
		private Rewards3DList            list;
		[SerializeField]
		private RewardStingerView        stinger;
		[SerializeField]
		private UnityEngine.UI.Button    button;
		[SerializeField]
		private ButtonSkinText           buttonLabel;

		/// <summary>
		/// Bounds in seconds for the random pause that dropCoroutine inserts between successive
		/// item intros.
		/// </summary>
		[SerializeField]
		private float  minStagger = 0.1f;
		[SerializeField]
		private float  maxStagger = 0.5f;
		/// <summary>
		/// Seconds before each batch's drop begins, applied through DelayFor.
		/// </summary>
		[SerializeField]
		private float  dropDelay  = 0.5f;
		/// <summary>
		/// Pause after every item on a page is opened, before pageCompletelyOpened is set and a
		/// button can appear.
		/// </summary>
		[SerializeField]
		private float DoneButtonDelay = 1.0f;

		public  Animator RewardQueueVFXPrefab;

		/// <summary>
		/// Per-platform caps on items per page; dequeuePage uses the entry whose Platform matches
		/// the current platform.
		/// </summary>
		[SerializeField]
		private InterfaceOverride[] interfaceOverrides = new InterfaceOverride[0];
		
		private          bool                  testing;
		public  bool                           RewardToDisplayCreated;
		/// <summary>
		/// rewardQueue holds every reward not yet placed on a page, across all batches, while
		/// currentRewardItems is the rendered page, indexed from 0.
		/// </summary>
		private readonly Queue<RewardBatch>    batchQueue        = new Queue<RewardBatch>();
		private readonly List<RewardComponent> rewardQueue       = new List<RewardComponent>();
		private readonly List<RewardRenderData> currentRewardItems = new List<RewardRenderData>();
		/// <summary>
		/// Filled by other code with rewards to open; Update takes them one at a time.
		/// </summary>
		public  Queue<Reward3DController>      RewardsToOpenQueue = new Queue<Reward3DController>();
		private bool                           pageCompletelyOpened;

		public bool PageCompletelyOpened { get { return pageCompletelyOpened; } }

		private SessionProvider session;


		private void Awake()
		{
			// Stays hidden until waitForButton shows it.
			button.gameObject.SetActive(false);
		}

		private void Start()
		{
			Finder.FindOrThrow<SessionProvider>( out session );

			button.onClick.AddListener( buttonClicked );
		}
	
		public Coroutine Play(RewardsModel model)
		{
			return StartCoroutine(this.play(model));
		}

		public Coroutine Clear()
		{
			return StartCoroutine(this.animateClearPage());
		}

		private IEnumerator play(RewardsModel model)
		{
			yield return CommandUtil.Execute(new ChangeSceneIntro());
			this.testing = model.Testing;
			foreach(var c in model.Batches)
			{
				this.batchQueue.Enqueue(c);
				this.rewardQueue.AddRange(c.Rewards);
			}

			// The first page is built before any batch drops, so rewardIndex counts positions
			// within that page; a batch past the page end drops nothing because dropCoroutine
			// stops at currentRewardItems.Count.
			this.dequeuePage();
			
			var itemsMadeClickable = false;
			int rewardIndex = 0;
			
			while(batchQueue.Count > 0)
			{
				var batch = this.batchQueue.Dequeue();
				this.stinger.gameObject.SetActive(true);
				var stingerCoroutine = this.stinger.Play(batch.Stinger);
				// With batches of 3 and 4 rewards, the first drop covers indexes 0 to 2 and the
				// second covers 3 to 6.
				yield return StartCoroutine( this.dropCoroutine(rewardIndex, batch.Rewards.Count).DelayFor( this.dropDelay ) );
				this.makeRewardsClickable();
				itemsMadeClickable = true;
				yield return stingerCoroutine;

				rewardIndex += batch.Rewards.Count;
				while(this.stinger.Visible) yield return null;
			}

			// With no batches, the loop above never marked anything clickable.
			if (!itemsMadeClickable) {
				this.makeRewardsClickable();
			}


			// Runs once per page: wait until every item on it is opened, then swap in the next
			// page if rewards remain.
			while(this.anyRewardsUnopened || this.rewardQueue.Count > 0)
			{
				while(this.anyRewardsUnopened)
				{
					this.CheckForTutorials();
					yield return null;
				}
				this.CheckForTutorials();
				yield return new WaitForSeconds( DoneButtonDelay );
				pageCompletelyOpened = true;
				
				//End of the page. Do we get to see more?
				if(this.rewardQueue.Count > 0)
				{
					// The next button waits until queued and in-progress opens have finished.
					while (RewardsToOpenQueue.Count > 0 || openingReward) {
						yield return null;
					}
					yield return StartCoroutine(this.waitForButton((LocalizedString)"rewards.buttons.next"));
					yield return StartCoroutine(this.animateClearPage());
					pageCompletelyOpened = false;
					
					this.hideDoinker();
					
					// With TotalCapacity 8 and 20 queued rewards, pages hold 8, 8 and then 4.
					int nextPageCount = this.dequeuePage();
					if (nextPageCount > 0) {
						yield return StartCoroutine( this.dropCoroutine(0, nextPageCount) );
					}

					//mark next page as waiting for clicking
					foreach(var item in currentRewardItems)
					{
						item.MarkClickable();
					}
				}

			}

			while (RewardsToOpenQueue.Count > 0 || openingReward) {
				yield return null;
			}

			// Testing runs skip the rating prompt.
			if(!model.Testing)
			{
				yield return this.askToRateIfNecessary();
			}
			yield return StartCoroutine(this.waitForButton((LocalizedString)"rewards.buttons.done"));
			
		}

		private void makeRewardsClickable()
		{
			foreach(var item in currentRewardItems)
			{
				item.MarkClickable();
			}
		}

		private IEnumerator askToRateIfNecessary() {
			CampaignProvider campaign = null;
			if(Finder.TryFind<CampaignProvider>(out campaign))
			{
				while(!campaign.Initialized) yield return null;
				if(campaign.Selected != null)
				{
					if (campaign.AbsoluteChapterIndex(campaign.Selected) == 11) {
						Debug.Log("Completed chapter 11, requesting appirater pop"); 
						yield return AppiraterHandler.ShowRateDialogIfNotSeen();
					}
				}
			}
		}

		private void CheckForTutorials()
		{
			if(! this.testing)
			{
				foreach(var reward in currentRewardItems)
				{
					// Called every frame while opens are pending; it fires for each opened gem
					// reward on the page while the preference reads true.
					if(Finder.FindOrThrow<SessionProvider>().Initialized &&
					   (bool)Prefs.ShowSoulGemsDroppedTutorial &&
					   (reward.Reward.ContentType == InternalRewardType.Type.Gems) &&
					   !reward.Unopened)
					{
						CommandUtil.Execute(new ShowTutorialMessage (Prefs.ShowSoulGemsDroppedTutorial.Get(), 
						                         "tutorial.soulGems.VO1"));
					}
				}
			}
		}

		private bool anyRewardsUnopened
		{
			get { return currentRewardItems.Any(reward => reward.Unopened); }
		}
		private IEnumerator playStinger(RewardStinger stinger)
		{
			yield break;
		}
		
		private int dequeuePage()
		{
			
			// FirstOrDefault on this struct array yields a default entry with MaxListCapacity 0
			// when no platform matches, which means no extra cap.
			var interfaceOverride =
				interfaceOverrides.FirstOrDefault(
					po => po.Platform == PlatformUtil.CurrentPlatform);

			// For example, TotalCapacity 6 with 10 queued and an override of 4 gives a page of 4.
			var count = interfaceOverride.MaxListCapacity <= 0
				? Mathf.Min( list.TotalCapacity, this.rewardQueue.Count )
					: Mathf.Min( list.TotalCapacity, this.rewardQueue.Count, interfaceOverride.MaxListCapacity );

			for(var i = 0; i < count; i++)
			{
				// Appends to currentRewardItems, so it must run only on an empty page: at the
				// start, or after animateClearPage.
				this.currentRewardItems.Add(this.factory.Create(this.rewardQueue[i]));
			}

			this.list.Set( this.currentRewardItems );
			// Removes only the rewards just rendered, so the next page starts at index 0 of the
			// queue.
			this.rewardQueue.RemoveRange(0, count);
			return count;
		}
		
		private IEnumerator animateClearPage()
		{
			// Empties the layouts, then destroys each item and resets the page list so the next
			// dequeuePage starts from index 0.
			this.list.Clear();
			foreach(var item in currentRewardItems)
			{
				item.Destroy();
			}
			this.currentRewardItems.Clear();
			yield break;
		}
		
		private bool waitingForClick;
		/// <summary>
		/// The listener added in Start only clears the flag that waitForButton polls.
		/// </summary>
		private void buttonClicked()
		{
			waitingForClick = false;
		}

		private IEnumerator waitForButton(LocalizedString label)
		{
			this.buttonLabel.Text = (string)label;
			this.button.gameObject.SetActive(true);
			// Set after the button is shown; the loop below ends only on a click.
			this.waitingForClick = true;
			while(this.waitingForClick) yield return null;
			this.button.gameObject.SetActive(false);
			this.hideDoinker();
		}

		private IEnumerator dropCoroutine(int start, int count)
		{
			RewardRenderData last = null;
			// Bounded by both count and page length, with no pause before the first item.
			for(var i = start; i < start + count && i < this.currentRewardItems.Count; i++)
			{
				if (i > start) {
					yield return new WaitForSeconds(UnityEngine.Random.Range(this.minStagger, this.maxStagger));
				}
				last = this.currentRewardItems[i];
				last.PlayIntro();
			}
			// Waits only for the last started item to leave the Dropping state.
			if(last != null) while (last.State == RewardStates.Dropping) yield return null;
		}
		
		private void hideDoinker()
		{
			PackOpenRewardDoinker rewardDoinker;
			if (Finder.TryFind<PackOpenRewardDoinker>(out rewardDoinker))
			{
				// Deactivates each child, leaving the doinker object itself active.
				for(var i=0;i<rewardDoinker.gameObject.transform.childCount;i++)
				{
					rewardDoinker.gameObject.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		private void Update() {
			// openingReward ensures only one openFirstReward runs at a time.
			if(RewardsToOpenQueue.Count > 0 && !this.openingReward) {
				this.openingReward = true;
				StartCoroutine(this.openFirstReward());
			}
		}
		private bool openingReward;
		private IEnumerator openFirstReward() {
			Reward3DController reward = RewardsToOpenQueue.Dequeue();
			DialogLocator dialogLocator;
			Finder.TryFind<DialogLocator>(out dialogLocator);
			// Reset before opening; other code sets it true once the opened reward's display
			// exists.
			RewardToDisplayCreated = false;
			reward.OpenContainer();
			while(!RewardToDisplayCreated) {
				yield return null;
			}
			while(dialogLocator.DialogOpen) {
				yield return null;
			}
			// On Low or Medium quality, waits the reward's VFXDelay before the next open may
			// start.
			var quality =CardinalQualityUtil.AutoDetectSettings();
			if(quality == hydra.enums.QualitySetting.Low ||
			   quality == hydra.enums.QualitySetting.Medium) {
				float vfxDelay = reward.VFXDelay;
				yield return CommandUtil.Execute(new DelayCommand(vfxDelay));
			}
			this.openingReward = false;
		}

		/// <summary>
		/// Platform identifies the target platform, and MaxListCapacity of 0 or less means no cap
		/// beyond the list's own capacity.
		/// </summary>
		[Serializable]
		private struct InterfaceOverride
		{
			[SerializeField]
			[PlatformProperty]
			public uint Platform;
			[SerializeField]
			public int  MaxListCapacity;
		}
	}
}
