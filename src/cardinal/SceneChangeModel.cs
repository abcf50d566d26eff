using System.Collections.Generic;
using cardinal.scenes;
using solnerex.core.commands;
using solnerex.core.data.providers;

namespace cardinal
{
	/// <summary>
	/// The scene shown, the one loading, the one left last, and the back history of scene states.
	/// </summary>
	public class SceneChangeModel : DataProvider
	{
		private readonly Stack<IPreviousSceneState> history = new Stack<IPreviousSceneState>();
		private SceneName currentScene = SceneName.Loading;
		private SceneName? loadingScene;

		public SceneName previousScene;

		public SceneName CurrentScene
		{
			get { return currentScene; }
			set { currentScene = value; markDirty(); if (sceneChangeNotice != null) sceneChangeNotice(); }
		}

		public SceneName? LoadingScene
		{
			get { return loadingScene; }
			set { loadingScene = value; markDirty(); }
		}

		public int PreviousStateCount
		{
			get { return history.Count; }
		}

		/// <summary>
		/// A state that resets the stack drops the history before it is pushed.
		/// </summary>
		public void AddPreviousSceneState(IPreviousSceneState state)
		{
			if (state.ResetStack)
			{
				history.Clear();
			}
			history.Push(state);
		}

		public void ClearStateHistory()
		{
			history.Clear();
		}

		/// <summary>
		/// Takes the latest state off the history and restores it.
		/// </summary>
		public void RestorePreviousState()
		{
			CommandUtil.Execute(history.Pop().RestoreState());
		}

		private System.Action sceneChangeNotice;

		/// <summary>
		/// The notice runs each time CurrentScene is set.
		/// </summary>
		public void RegisterSceneChangeNotice(System.Action notice)
		{
			sceneChangeNotice += notice;
		}

		public void UnregisterSceneChangeNotice(System.Action notice)
		{
			sceneChangeNotice -= notice;
		}
	}
}
