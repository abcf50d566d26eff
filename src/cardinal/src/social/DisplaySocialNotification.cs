/*
 * Shows social alerts one at a time. QueueNotification adds the text and animation speed to a
 * queue, and shows the entry at once if no alert is on screen. Event_DisplayFinished is expected
 * to be called when the alert animation ends; it shows the next queued entry. The alertDisplayed
 * flag links the two calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	internal class DisplaySocialNotificationData
	{
		public string DisplayText;

		public float DisplaySpeed;

		public DisplaySocialNotificationData(string displayString, float displaySpeed)
		{
			DisplayText = displayString;
			DisplaySpeed = displaySpeed;
		}
	}

	public class DisplaySocialNotification : MonoBehaviour
	{
		[SerializeField]
		private Text alertLabel;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private string displayAlertTriggerParameter = "FriendAlert";

		/// <summary>
		/// Set while an alert is showing and cleared only by Event_DisplayFinished. If that event
		/// never fires, later notifications stay in the queue.
		/// </summary>
		private bool alertDisplayed;

		private string animatorTimeParam = "AlertOnIdleTime";

		private Queue<DisplaySocialNotificationData> notificationQueue = new Queue<DisplaySocialNotificationData>();

		public void QueueNotification(string displayText, float displaySpeed = 1f)
		{
			notificationQueue.Enqueue(new DisplaySocialNotificationData(displayText, displaySpeed));
			if (!alertDisplayed)
			{
				displayAlert(notificationQueue.Dequeue());
			}
		}

		private void displayAlert(DisplaySocialNotificationData notificationData)
		{
			alertDisplayed = true;
			alertLabel.text = notificationData.DisplayText;
			// The speed goes into the animator's float parameter before the trigger fires, so it
			// is in place when the alert animation starts.
			animator.SetFloat(animatorTimeParam, notificationData.DisplaySpeed);
			animator.SetTrigger(displayAlertTriggerParameter);
		}

		public void Event_DisplayFinished()
		{
			alertDisplayed = false;
			if (notificationQueue.Count > 0)
			{
				displayAlert(notificationQueue.Dequeue());
			}
		}
	}
}
