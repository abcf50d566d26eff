/*
 * Shows a landing button for one configured feature as Available, Locked or Bulwarked. Start finds
 * the feature switchboard and the account's FeatureLocks. Each Update compares the sum of their
 * versions with a cached value. On a change it recomputes the status, lets subclasses adjust it
 * through setStatusFromSoftLock, and updates interactability, both icons and the tooltip. Clicking
 * a locked button posts the locked tooltip text as a tutorial message.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.localization;
using solnerex.core.switchboard;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using cardinal.src.tutorials;
using cardinal.src.ui.tooltips;
using Switchboard = solnerex.core.switchboard;

namespace cardinal.src.landing
{
	[RequireComponent(typeof(StringTooltipSource))]
	[RequireComponent(typeof(UGUITooltipReporter))]
	[RequireComponent(typeof(Selectable))]
	public class LockableFeatureButton : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		protected GameObject lockIcon;
		[SerializeField]
		protected GameObject bulwarkIcon;
		
		[SerializeField]
		private string lockedTooltip;
		[SerializeField]
		private string bulwarkTooltip;
		
		[SerializeField]
		private LockableFeatures feature;
		[SerializeField]
		private bool showWithoutVO;
		
		protected enum Status
		{
			Available,
			Locked,
			Bulwarked
		}
		
		protected Selectable button;
		private StringTooltipSource tooltip;
		private string originalTooltip;
		
		protected FeatureSwitchboard bulwark;
		protected cardinal.src.account.FeatureLocks locks;
		
		private ulong cached;
		
		public LockableFeatureButton() { }
		
		private void Awake()
		{
			button = GameObjectUtil.GetComponentOrThrow<Selectable>(gameObject);
			tooltip = GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(gameObject);
			
			// The button starts non-interactive with no tooltip; the tooltip set on the object is
			// saved and restored only when the status is Available.
			button.interactable = false;
			
			originalTooltip = tooltip.TooltipString;
			tooltip.TooltipString = string.Empty;
			
			lockIcon.SetActive(false);
			bulwarkIcon.SetActive(false);
		}
		
		/// <summary>
		/// Hook for subclasses; it runs at the end of Start, after bulwark and locks are set.
		/// </summary>
		protected virtual void start()
		{
			
		}
		
		private void Start()
		{
			bulwark = Finder.FindOrThrow<FeatureSwitchboard>();
			locks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<cardinal.src.account.FeatureLocks>();
			
			start();
		}
		
		/// <summary>
		/// Sums both versions so that a bump in either one triggers a refresh. Example: versions 3
		/// and 5 give 8, and a bump of either gives 9.
		/// </summary>
		private ulong version
		{
			get { return bulwark.Version + locks.Version; }
		}
		
		private void Update()
		{
			if (cached != version)
			{
				cached = version;
				dirtyUpdate();
			}
		}
		
		/// <summary>
		/// Maps the feature to a lock flag from FeatureLocks and a bulwark flag from switchboard
		/// statuses. A lock takes precedence over a bulwark.
		/// </summary>
		private Status getStatus()
		{
			bool isLocked;
			bool isBulwarked;
			switch (feature)
			{
				case LockableFeatures.SoloArena:
				{
					isLocked = locks.ArenaSoloLocked;
					isBulwarked = !bulwark.GetStatus("DraftPvE").Open;
					break;
				}
				case LockableFeatures.Battle:
				{
					isLocked = locks.BattleLocked;
					// Battle counts as bulwarked only when both the PvP and the PvE match features
					// are closed; one open feature keeps it available.
					isBulwarked = !bulwark.GetStatus("matchpvpfeature").Open &&
									!bulwark.GetStatus("matchpvefeature").Open;
					break;				
				}
				case LockableFeatures.VersusArena:
				{
					isLocked = locks.ArenaVersusLocked;
					isBulwarked = !bulwark.GetStatus("DraftPvP").Open;
					break;				
				}
				case LockableFeatures.Quests:
				{
					isLocked = locks.QuestsLocked;
					isBulwarked = false;
					break;				
				}
				// An unexpected feature logs a warning and counts as neither locked nor bulwarked.
				default:
				{	
					isLocked = false;
					isBulwarked = false;
					Debug.LogWarning("LockableFeatureButton has unexpected value: " + feature);
					break;
				}
			}
			
			Status status;
			if (isLocked)
			{
				status = Status.Locked;
			}
			else if (isBulwarked)
			{
				status = Status.Bulwarked;
			}
			else
			{
				status = Status.Available;
			}
			
			return status;
		}
		
		private void dirtyUpdate()
		{
			updateButtonFromBulwarkStatus();
		}
		
		private void updateButtonFromBulwarkStatus()
		{
			Status status = getStatus();
			status = setStatusFromSoftLock(status);
			
			setButtonInteractableAndDisplay(status);
			setTooltip(status);
		}
		
		/// <summary>
		/// Subclass hook applied after getStatus during a refresh; the base returns the status
		/// unchanged. The click handler calls getStatus directly and skips this hook.
		/// </summary>
		protected virtual Status setStatusFromSoftLock(Status status)
		{
			return status;
		}
		
		private void setTooltip(Status status)
		{
			switch (status)
			{
				case Status.Locked:
					tooltip.TooltipString = lockedTooltip;
					break;
				case Status.Bulwarked:
					tooltip.TooltipString = bulwarkTooltip;
					break;
				case Status.Available:
					tooltip.TooltipString = originalTooltip;
					break;
			}
		}
		
		protected virtual void setButtonInteractableAndDisplay(Status status)
		{
			button.interactable = status == Status.Available;
			lockIcon.SetActive(status == Status.Locked);
			bulwarkIcon.SetActive(status == Status.Bulwarked);
		}
		
		private void showLockedMessage()
		{
			var tutorialProvider = Finder.FindOrThrow<cardinal.tutorial.TutorialProvider>();
			// HasVO is the inverse of the serialized showWithoutVO flag.
			tutorialProvider.Message = new TutorialMessageModel
			{
				Text = new LocalizedString(lockedTooltip),
				HasVO = !showWithoutVO
			};
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			var status = getStatus();
			if (status == Status.Locked)
			{
				showLockedMessage();
			}
		}
	}
}
