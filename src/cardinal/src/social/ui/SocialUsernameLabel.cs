/*
 * Copies the bound friend's Username into the required Text each time the model changes.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(Text))]
	public class SocialUsernameLabel : Subscriber<Friend>
	{
		protected override void modelChanged()
		{
			GetComponent<Text>().text = model.Username;
		}
	}
}
