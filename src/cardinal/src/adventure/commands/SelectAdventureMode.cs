/*
 * Holds two scene-flow commands for adventure mode. FakeTutorialAdventurePurchase clears the given
 * tutorial setting and then waits for the change to the adventure scene. SelectAdventureMode first
 * steps through the adventure provider's async load, passing on each yielded value. It sets the
 * selected mode only once that load is done.
 */
using cardinal.adventure;
using cardinal.src.adventure.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.settings.serverSettings.definitions;
using System.Collections;

namespace cardinal.src.adventure.commands
{
	public class FakeTutorialAdventurePurchase : Command
	{
		private readonly BoolServerSettingDefinition tutorialSetting;

		public FakeTutorialAdventurePurchase(BoolServerSettingDefinition tutorialSetting)
		{
			this.tutorialSetting = tutorialSetting;
		}

		protected override IEnumerator execute()
		{
			// The setting is cleared before the scene change starts.
			tutorialSetting.Set(false);
			yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Adventure));
		}
	}

	public class SelectAdventureMode : Command
	{
		private readonly AdventureModes mode;

		public SelectAdventureMode(AdventureModes mode)
		{
			this.mode = mode;
		}

		protected override IEnumerator execute()
		{
			AdventureProvider adventure = Finder.FindOrThrow<AdventureProvider>();
			LoadAsyncData load = new LoadAsyncData(adventure);
			// The mode is set only after the load enumerator finishes.
			while (load.MoveNext())
			{
				yield return load.Current;
			}
			adventure.SelectedMode = mode;
		}
	}
}
