/*
 * Listens on the session for FeatureIsClosed messages and kicks the user when the closed feature's
 * name is in the features list. The kick cancels any active matchmaking request and waits until it
 * stops. It then changes to the main menu scene and shows a message dialog. The listener is
 * removed after the first kick and again on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.matchmaking;
using solnerex.core.session;
using solnerex.core.switchboard.messages;
using cardinal.src.ui;
using cardinal.src.ui.commands;

namespace cardinal.src.landing
{
	internal class LockableFeatureKick : UnityEngine.MonoBehaviour
	{
		private MatchmakingProvider matchmaking;
		private SessionProvider session;
		
		[UnityEngine.SerializeField]
		protected List<string> features = new List<string>();
		
		public void Awake()
		{
			matchmaking = Finder.FindOrThrow<MatchmakingProvider>();
			session = SessionProvider.Find();
			
			session.AddListener<FeatureIsClosed>(closeFeature);
		}
		
		protected virtual void closeFeature(FeatureIsClosed msg)
		{
			foreach (string name in features)
			{
				if (name == msg.Feature.FeatureName)
				{
					CommandUtil.Execute(KickUser());
					// Stops listening after the first match, so a later closure of another listed
					// feature does not start a second kick.
					session.RemoveListener<FeatureIsClosed>(closeFeature);
					return;
				}
			}
		}
		
		private void OnDestroy()
		{
			session.RemoveListener<FeatureIsClosed>(closeFeature);
		}
		
		private IEnumerator KickUser()
		{
			State queue = matchmaking.Current;
			if (queue != null && queue.IsActive)
			{
				matchmaking.CancelRequest();
				
				// Waits one frame at a time until the cancelled queue is no longer active before
				// changing scene.
				while (queue.IsActive)
				{
					yield return null;
				}
			}
			yield return null;
			
			yield return CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, true, true));
			
			yield return CommandUtil.Execute(new ShowDialog(CommonDialogs.Find().MessagePrefab,
															MessageDialog.Create("broadcast.dialog.title",
																				"common.dialog.bulwark.message",
																				false,
																				"common.dialog.ok")));
		}
	}
}
