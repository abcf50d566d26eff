/*
 * Spawns the token prefab indexed by the model's color under this object, only while it has no
 * children, then gives the prefab's first UI Image to the nearest parent SelectedCard as its
 * highlight.
 */
using UnityEngine;
using zen.data;

namespace zen.src.zen.match.renderer
{
	/// <summary>
	/// Listens to a LanternData model.
	/// Responsible for the appearance of the tokens you place in lantern discard.
	/// </summary>
	public class LanternTokenRenderer : VersionedSubscriber<LanternData>
	{
		[SerializeField]
		private GameObject[] prefabs = new GameObject[0];
		
		protected override void dirtyUpdate()
		{
			if( transform.childCount == 0 )
			{
				GameObject lanternSparks = Instantiate( prefabs[(int)model.Color] );
				lanternSparks.transform.parent = transform;
				lanternSparks.transform.localPosition = Vector3.zero;
				lanternSparks.transform.localRotation = Quaternion.identity;
				lanternSparks.transform.localScale = Vector3.one;
				// Passing true also finds an image that starts inactive.
				UnityEngine.UI.Image highlight = lanternSparks.GetComponentInChildren<UnityEngine.UI.Image>(true);
				if (highlight != null) {
					SelectedCard selectedCard = GetComponentInParent<SelectedCard>();
					if (null != selectedCard) {
						selectedCard.Highlight = highlight.gameObject;
					}
				}
			}
		}
	}
}
