/*
 * Raises a Unity event carrying the selected friend's account ID and the text typed in the
 * InputField on the same object when a private chat message is submitted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UI = UnityEngine.UI;
using solnerex.core.ui;
using cardinal.src.social.data;
using solnerex.core.data;
using solnerex.core.account;
using solnerex.core.social;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(InputField))]
	public class SubmitPrivateChatMessage : Subscriber<SelectedData<Friend>>
	{
		[Serializable]
		public class OnPrivateMessageSubmitted : UnityEvent<AccountID, String>
		{
			//============================================================================
			public OnPrivateMessageSubmitted()
			{

			}
		}

		//============================================================================
		public OnPrivateMessageSubmitted OnSubmit;

		//============================================================================
		public InputField InputField
		{
			get
			{
				// Looked up on every access rather than cached; RequireComponent keeps an
				// InputField on this object.
				return GetComponent<InputField>();
			}
		}

		//============================================================================
		public void Event_SubmitChatMessage()
		{
			// Nothing is sent while the field is not interactable, or when its text is empty.
			if(InputField.interactable)
			{
				if(InputField.text == String.Empty)
					return;

				// Listeners get the text exactly as typed; the field is not cleared here.
				OnSubmit.Invoke(model.Selected.AccountID.AsAccountID, InputField.text);
			}
		}
	}
}
