/*
 * Displays the player's gift token count as text, blank when zero or less, and drives an optional
 * Animator's Visible flag from whether the count is non-zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using zen.data;

namespace zen.match.renderer
{
	[RequireComponent(typeof(Text))]
	public class GiftCountRenderer : VersionedSubscriber<PlayerData>
	{

		private Text textArea;
		private int updateCount = 0;

		[SerializeField]
		private Animator hideWhenZero = null;

		public GiftCountRenderer() { }

		private void Awake()
		{
			textArea = GetComponent<Text>();
			textArea.text = null;
		}

		protected override void onEnable()
		{
			if (Model != null)
			{
				dirtyUpdate();
			}
		}

		protected override void dirtyUpdate()
		{
			// Coroutines can only start on an active object, so the animator work is skipped while
			// inactive.
			if (gameObject.activeInHierarchy)
			{
				if (hideWhenZero != null)
				{
					hideWhenZero.enabled = true;
					// Only the second update can fire ShowImmediate, and only with a positive
					// count; updateCount keeps growing, so this happens once.
					if (updateCount == 1)
					{
						if (Model.GiftTokenCount > 0)
						{
							hideWhenZero.SetTrigger("ShowImmediate");
						}
					}
					updateCount++;
					hideWhenZero.SetBool("Visible", Model.GiftTokenCount != 0);
					// The animator is switched off again two seconds later.
					StartCoroutine(DisableAnimator());
				}
			}

			textArea.text = Model.GiftTokenCount <= 0 ? "" : Model.GiftTokenCount.ToString();
		}
		private IEnumerator DisableAnimator()
		{
			yield return new WaitForSeconds(2);
			hideWhenZero.enabled = false;
		}
	}
}
