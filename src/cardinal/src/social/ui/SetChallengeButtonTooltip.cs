/*
 * Picks the localized tooltip text for one friend's challenge button and writes it into the
 * StringTooltipSource on the same object. When the button is interactable it shows the available
 * text; otherwise it chooses one reason for the block in a fixed order. The text is rebuilt in
 * dirtyUpdate, once in start if the session is already initialized, and in update whenever the
 * Selectable's interactable flag differs from the cached value.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.session;
using solnerex.core.switchboard;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.account;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(Selectable))]
	[RequireComponent(typeof(StringTooltipSource))]
	public class SetChallengeButtonTooltip : VersionedSubscriber<Friend>
	{
		/// <summary>
		/// Each of these fields holds a localization key, not display text, and is passed through
		/// L.LT before use, so the inspector can swap keys.
		/// </summary>
		[SerializeField]
		private string unavailableTooltipString = "social.friendchallenge.friendunavailable.label";

		[SerializeField]
		private string alreadyInChallengeTooltipString = "social.friendchallenge.alreadyinchallenge.label";

		[SerializeField]
		private string featureBulwarkedTooltipString = "social.friendchallenge.featurebulwarked.label";

		[SerializeField]
		private string selfIntroLockedTooltipString = "social.friendchallenge.introlocked.label";

		[SerializeField]
		private string friendIntroLockedTooltipString = "social.friendchallenge.friendintrolocked.label";

		[SerializeField]
		private string canChallengeString = "social.friendchallenge.availablefriend.label";

		private string tooltipString = string.Empty;

		/// <summary>
		/// Starts false, so a button that is already interactable on the first update triggers a
		/// rebuild, while a non-interactable one does not.
		/// </summary>
		private bool cachedSelectableInteractable;

		private Selectable selectable;

		private SessionProvider session;

		/// <summary>
		/// Set in Awake so the Selectable is ready before start and update read it.
		/// </summary>
		private void Awake()
		{
			selectable = GetComponent<Selectable>();
		}

		protected override void start()
		{
			base.start();
			Finder.FindOrThrow<SessionProvider>(out session);
			// Before the session is initialized nothing is built here, so the tooltip waits for a
			// later dirtyUpdate or interactable change.
			if (session.Initialized)
			{
				updateTooltip();
			}
		}

		protected override void update()
		{
			base.update();
			// Interactable is set by another component, so the tooltip is rebuilt when that flag
			// changes and not only on model change.
			if (session.Initialized && cachedSelectableInteractable != selectable.interactable)
			{
				cachedSelectableInteractable = selectable.interactable;
				updateTooltip();
			}
		}

		protected override void dirtyUpdate()
		{
			updateTooltip();
		}

		private void updateTooltip()
		{
			// Passed through L.LT like the other branches.
			tooltipString = L.LT(canChallengeString);
			ISocialProvider socialProvider = Finder.FindOrThrow<ISocialProvider>();
			// The reasons are checked in priority order, so a battle lock hides every later reason
			// and the generic unavailable text is the fallback.
			if (!selectable.interactable)
			{
				FeatureSwitchboard bulwark = Finder.FindOrThrow<FeatureSwitchboard>();
				FeatureLocks featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
				if (featureLocks.BattleLocked)
				{
					tooltipString = L.LT(selfIntroLockedTooltipString);
				}
				else if (!bulwark.GetStatus("socialfeature").Open || !bulwark.GetStatus("Matchfriendfeature").Open)
				{
					tooltipString = L.LT(featureBulwarkedTooltipString);
				}
				else if (base.model != null && base.model.CurrentRichStatus == RichStatus.IntroLocked)
				{
					tooltipString = L.LT(friendIntroLockedTooltipString);
				}
				else if (socialProvider.CurrentOutgoingFriendChallenge != null || socialProvider.CurrentIncomingFriendChallenge != null)
				{
					tooltipString = L.LT(alreadyInChallengeTooltipString);
				}
				else
				{
					tooltipString = L.LT(unavailableTooltipString);
				}
			}
			// Written on every call, so an interactable button always ends up with the available
			// text.
			GetComponent<StringTooltipSource>().TooltipString = tooltipString;
		}
	}
}
