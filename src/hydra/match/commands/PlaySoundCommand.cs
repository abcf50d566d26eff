using System.Collections;
using solnerex.core.commands;

namespace hydra.match.commands
{
	/// <summary>
	/// Starts a sound of the audio controller and finishes at once; the sound plays on.
	/// </summary>
	public class PlaySoundCommand : Command
	{
		private readonly string sound;

		public PlaySoundCommand(string sound)
		{
			this.sound = sound;
		}

		protected override IEnumerator execute()
		{
			AudioController.Play(sound);
			yield break;
		}
	}
}
