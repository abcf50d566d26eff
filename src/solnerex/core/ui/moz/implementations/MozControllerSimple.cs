using UnityEngine;

namespace solnerex.core.ui.moz.implementations
{
	/// <summary>
	/// A content handler that takes its source each frame from its watcher, for its own content.
	/// </summary>
	public class MozControllerSimple : MozContentHandler
	{
		[SerializeField]
		private MozMarkupWatcher sourceWatcher;

		[SerializeField]
		private MonoBehaviour content;

		protected override void Start()
		{
			CurrentContent = content as IMozContent;
			base.Start();
		}

		protected override void Update()
		{
			CurrentSource = sourceWatcher.CurrentMozSource;
			base.Update();
		}
	}
}
