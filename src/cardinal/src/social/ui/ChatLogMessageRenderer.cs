/*
 * Renders one private chat message as a sender-name label followed by the message label. The name
 * is colored according to whether the current account sent it. On each model change, the name's
 * layout element is sized to its text before the message is shown, so the name keeps its width
 * beside the message.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.account;
using solnerex.core.chat.data;

namespace cardinal.src.social.ui
{
	class ChatLogMessageRenderer : Subscriber<PrivateChatMessage>
	{
		[SerializeField]
		Text label;
		[SerializeField]
		Text senderUserName;

		AccountProvider account;

		RectTransform rectTransform;
		LayoutElement nameElement;

		string userColor = "ffa300ff";
		string friendColor = "ff00cdff";

		void Awake() 
		{
            Finder.FindOrThrow(out account);
            GameObjectUtil.GetComponentOrThrow(this, out rectTransform);
			GameObjectUtil.GetComponentForced(senderUserName, out nameElement);
		}
			
		protected override void modelChanged()
		{
			// Resets the size hints to -1 (unset) and hides the message, so the first layout
			// rebuild measures the name on its own.
			nameElement.minHeight = -1;
			nameElement.minWidth = -1;
			nameElement.preferredWidth = -1;
			nameElement.preferredHeight = -1;
			label.gameObject.SetActive (false);
            var currentPlayerColor = (model.SenderID == account.Account.AccountID) ? userColor : friendColor;
            senderUserName.text = string.Format("<color=#{0}>{1} -</color>", currentPlayerColor, model.SenderUsername);
            label.text = string.Format("{0}", model.Message);

            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate (rectTransform);
			nameElement.minWidth = senderUserName.preferredWidth;
			nameElement.minHeight = senderUserName.preferredHeight;
			label.gameObject.SetActive (true);
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate (rectTransform);
		}
		
	}
}
