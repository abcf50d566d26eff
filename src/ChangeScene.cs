/*
 * Defines a scene change request and a command that loads a Unity scene asynchronously by name.
 * Unless the command is forced, it first lets the scene change endorser vet the request, and it
 * stops if the request is denied. Once allowed, it subscribes to the endorser so that further
 * requests are denied until loading finishes. It then records history in the shared scene change
 * model, frees memory, passes through the loading scene when that is needed, loads the target and
 * updates CurrentScene.
 */
using UnityEngine;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.settings.config.definitions;
using solnerex.core.platform;
using solnerex.core.endorsement;
using cardinal;
using cardinal.scenes;
using zen.src.preferences;
using zen.src.menus;


public class SceneChangeRequest : Request
{
	public readonly SceneName Scene;

	public SceneChangeRequest(SceneName scene)
	{
		this.Scene = scene;
	}
}

public class ChangeScene : Command, IRequestHandler<SceneChangeRequest>
{
	private const uint PhonePlatform = 2u;

	private readonly SceneName scene;
	private readonly bool forced;
	private readonly bool doOutro;
	private readonly IPreviousSceneState state;
	private SceneChangeModel model;
	
	public ChangeScene(SceneName scene) : this(scene, null, false, true)
	{
		 // Runs after the chained constructor has set model, which getDefaultState reads.
		 state = getDefaultState();
	}

	public ChangeScene(SceneName scene, bool forced) : this(scene, forced, true)
	{
	}

	public ChangeScene(SceneName scene, bool forced, bool doOutro) : this(scene, null, forced, doOutro)
	{
		state = getDefaultState();
	}

	/// <summary>
	/// A null state means no entry is pushed onto the previous-scene history.
	/// </summary>
	public ChangeScene(SceneName scene, IPreviousSceneState state, bool forced, bool doOutro)
	{
		model = DataProvider.Get<SceneChangeModel>();


		// The DemoBuild Setting will force the app to go from the MenuScene to the ConventionDemoScene

		if(Prefs.DemoBuild && scene == SceneName.Menus)
			this.scene = SceneName.ConventionDemo;
		else
			this.scene = scene;
		
		this.forced = forced;
		this.doOutro = doOutro;
		this.state = state;
	}

	/// <summary>
	/// Leaving Match adds no history entry; any other current scene is recorded with its flag set
	/// to false.
	/// </summary>
	private IPreviousSceneState getDefaultState()
	{
		IPreviousSceneState returnState;
		if (model.CurrentScene != SceneName.Match)
		{
			returnState = new PreviousSceneState(model.CurrentScene, false);
		}
		else
		{
			returnState = null;
		}
		return returnState;
	}
	
	protected override IEnumerator execute()
	{
		var endorser = Finder.FindOrThrow<SceneChangeEndorser>();
		bool allowed;
		// A forced change skips the endorser entirely.
		if (forced)
		{
			allowed = true;
		}
		else
		{
			var request = new SceneChangeRequest(scene);
			yield return endorser.Endorse(request);
			allowed = !request.Denied;
		}

		if (allowed)
		{
			// While this command is subscribed, Handle denies any other change request routed
			// through the endorser.
			endorser.Subscribe(this);

			if (state != null)
			{
				model.AddPreviousSceneState(state);
			}
			model.LoadingScene = scene;
			// Must run before CurrentScene is overwritten below, so that it captures the scene
			// being left.
			Finder.FindOrThrow<SceneChangeModel>().previousScene = model.CurrentScene;
			
			Finder.FindOrThrow<SceneTransitionProvider>().ClearTransitions();
			
			yield return CommandUtil.Execute(new FreeMemoryCommand());

			var sceneString = getSceneString(scene);

			// load loading scene
			if(model.CurrentScene == SceneName.Match && Finder.FindOrThrow<MemoryWatchdog>().isMemoryMinSpecDevice())
			{
				// When leaving Match on a minimum-spec device, the command first swaps to the
				// loading scene and frees memory behind a blocking spinner. Memory is then freed
				// after the match scene has been replaced and before the target starts loading.
				var loadingAsync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(getSceneString(SceneName.Loading));
				loadingAsync.allowSceneActivation = true;
				model.LoadingScene = null;
				model.CurrentScene = SceneName.Loading;

				while (!loadingAsync.isDone)
				{
					yield return null;
				}

				yield return CommandUtil.Execute(new FreeMemoryCommand().WithSpinner(ZenSpinner.Type.Blocking));

			}

			// load scene
			var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneString);
			async.allowSceneActivation = true;
			// LoadingScene is cleared and CurrentScene is set as soon as the load starts, before
			// it completes.
			model.LoadingScene = null;
			model.CurrentScene = scene;
			while (!async.isDone)
			{
				yield return null;
			}
			
			// Entering Match or Loading drops the whole back history.
			if (scene == SceneName.Match || scene == SceneName.Loading)
			{
				model.ClearStateHistory();
			}
			
			if (endorser != null)
			{
				endorser.Unsubscribe(this);
			}

			CommandUtil.Execute(new FreeMemoryCommand());
		}
	}

	/// <summary>
	/// Maps each SceneName to its Unity scene name; any value without a case throws.
	/// </summary>
	private string getSceneString(SceneName sceneName)
	{
		switch (sceneName)
		{
			case SceneName.AvatarSelect:
				return "SelectAvatar";
			case SceneName.CardProgressionEffect:
				return "LevelUpCard";
			case SceneName.DeckEditor:
				return "DeckEditor";
			case SceneName.DeckSelector:
				return "Cards";
			case SceneName.Landing:
				return "LandingZen";
			case SceneName.Match:
				// The match uses a separate playmat scene when the current platform equals
				// PhonePlatform.
				if(PlatformUtil.CurrentPlatform == PhonePlatform)
				{
					return "Playmat_Phone";

				}
				else
				{
					return "Playmat";

				}
			case SceneName.ScreenOrientation:
				return "ScreenOrientation";
			case SceneName.Menus:
				return "Menus";
			case SceneName.ConventionDemo:
				return "ConventionDemo";
			case SceneName.OpenPack:
				return "OpenPack";
			case SceneName.Store:
				return "Store";
			case SceneName.Movie:
				return "Movie";
			case SceneName.Splash1:
				return "Splash";
			case SceneName.Splash2:
				return "Splash2";
			case SceneName.Rewards:
				return "Rewards";
			case SceneName.Ranked:
				return "Ranked";
			case SceneName.TestPlaymat:
				return "TestPlaymat";
			case SceneName.Profile:
				return "Profile";
			case SceneName.AvatarPicker:
				return "AvatarPickScene";
			case SceneName.Loading:
				return "Loading";

			default:
				throw new System.Exception("Unexpected SceneName: " + sceneName);
		}
	}
	
	/// <summary>
	/// Called through the endorser while this command is subscribed; it refuses the request and
	/// logs both scenes.
	/// </summary>
	IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest request)
	{
		request.Deny();
		Debug.LogWarningFormat("Ignoring change request to {0} while transitioning to {1}", request.Scene, scene);
		yield break;
	}
}
