/*
 * Drives a FlatDialog and its Animator as one open/close state. Event_OpenDialog opens the dialog
 * and then calls Event_OnOpened, which sets the animator bool and runs childOpenActions.
 * Event_CloseDialog clears the bool and runs childCloseActions. Because of the private open flag,
 * a repeated open or close call does nothing. Each update also watches the feature switchboard and
 * closes the dialog when the social feature is turned off.
 */
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.list;
using solnerex.core.session;
using solnerex.core.switchboard;
using cardinal.src.dialogs;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using UnityEngine;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(FlatDialog))]
	public class SocialDialogAnimatorController : VersionedSubscriber<SelectedData<Friend>>
	{
		/// <summary>
		/// True only when the open flag is set and the dialog is not closed. The this != null test
		/// uses Unity's overloaded equality, so a destroyed component reads as closed.
		/// </summary>
		public bool Open
		{
			get
			{
				if (this != null && open)
				{
					return !flatDialog.Closed;
				}
				return false;
			}
		}

		[SerializeField]
		private string OpenDialogFlag = "OpenDialog";

		private Animator animator;

		private FlatDialog flatDialog;

		[SerializeField]
		private bool closeOnFriendChallenge;

		private FeatureSwitchboard bulwark;

		private ulong cachedBulwarkVersion;

		private bool open;

		protected override void start()
		{
			flatDialog = GetComponent<FlatDialog>();
			animator = GetComponent<Animator>();
		}

		protected override void update()
		{
			base.update();
			if (bulwark == null)
			{
				Finder.FindOrThrow<FeatureSwitchboard>(out bulwark);
			}
			// The social feature status is read only when the switchboard reports a new version.
			// The dialog is closed only if the feature is off and the dialog is currently open.
			if (bulwark != null && bulwark.Version != cachedBulwarkVersion)
			{
				cachedBulwarkVersion = bulwark.Version;
				bool open = bulwark.GetStatus("socialfeature").Open;
				if (!open && Open)
				{
					flatDialog.Close();
				}
			}
		}

		public void Event_OnIncomingFriendChallengeReceived(FriendChallenge friendChallenge)
		{
			if (closeOnFriendChallenge)
			{
				Event_CloseDialog();
			}
		}

		public void Event_OpenDialog()
		{
			Event_OpenDialog(null);
		}

		public void Event_OpenDialog(IDataComposition dialogData)
		{
			if (!open)
			{
				// The components may be fetched here because this can be called before start has
				// cached them.
				if (flatDialog == null)
				{
					flatDialog = GetComponent<FlatDialog>();
				}
				flatDialog.Open(dialogData);
				Event_OnOpened();
			}
		}

		public void Event_OnOpened()
		{
			if (!open)
			{
				open = true;
				if (animator == null)
				{
					animator = GetComponent<Animator>();
				}
				animator.SetBool(OpenDialogFlag, true);
				// Updating with zero elapsed time makes the animator evaluate the new bool
				// immediately rather than on its next frame.
				animator.Update(0f);
				childOpenActions();
			}
		}

		public void Event_CloseDialog()
		{
			if (open)
			{
				animator.SetBool(OpenDialogFlag, false);
				animator.Update(0f);
				open = false;
				childCloseActions();
			}
		}

		public float GetActiveAnimationClipInfo()
		{
			return animator.GetCurrentAnimatorStateInfo(0).length;
		}

		protected override void dirtyUpdate()
		{
		}

		protected virtual void childOpenActions()
		{
		}

		protected virtual void childCloseActions()
		{
		}
	}
}
