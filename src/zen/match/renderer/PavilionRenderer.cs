/*
 * Shows the player's PavilionCount as text on the required Text component, which Awake clears to
 * null until the first update.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.data;

namespace zen.match.renderer
{
	[RequireComponent(typeof(Text))]
	public class PavilionRenderer : VersionedSubscriber<PlayerData>
	{

		private Text textArea;

		public PavilionRenderer() { }

		private void Awake()
		{
			textArea = GetComponent<Text>();
			textArea.text = null;
		}

		protected override void dirtyUpdate()
		{
			textArea.text = Model.PavilionCount.ToString();
		}
	}
}
