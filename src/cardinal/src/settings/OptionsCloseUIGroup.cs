/*
 * Serializable group of the logout button, exit button and close divider objects.
 */
using System;
using UnityEngine;

namespace cardinal.src.settings
{
	[Serializable]
	public struct OptionsCloseUIGroup
	{
		public GameObject logoutButton;
		public GameObject exitButton;
		public GameObject closeDivider;
	}
}
