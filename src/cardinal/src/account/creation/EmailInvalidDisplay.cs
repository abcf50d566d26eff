/*
 * Shows only the child whose GameObject name equals the reason's enum name, ignoring case, and
 * hides every other child.
 */
using System;
using UnityEngine;

namespace cardinal.src.account.creation
{
	public class EmailInvalidDisplay : MonoBehaviour
	{
		public void HandleInvalidReason(ACEmail.InvalidReasons reason)
		{
			string reasonName = EnumUtil.GetName(reason);
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(string.Equals(child.name, reasonName, StringComparison.OrdinalIgnoreCase));
			}
		}
	}
}
