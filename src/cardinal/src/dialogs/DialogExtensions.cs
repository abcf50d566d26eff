using UnityEngine;

namespace cardinal.src.dialogs
{
	public static class DialogExtensions
	{
		/// <summary>
		/// Copies the dialog prefab's object under parent and gives back the copy's dialog.
		/// </summary>
		public static IDialog Instantiate(this IDialog prefab, Transform parent)
		{
			return GameObjectUtil.Instantiate(prefab.gameObject, parent).GetMonoInterface<IDialog>();
		}
	}
}
