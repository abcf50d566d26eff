/*
 * A command that changes to the profile scene and then passes its stored profile to the
 * ProfileController. The controller is looked up only after ChangeScene has been yielded.
 */
using cardinal.src.profile;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.profile.messages.commands
{
	public class DisplayProfile : Command 
	{
		public DisplayProfile(Profile profile){
			Profile = profile;
		}

		public Profile Profile { get; private set; }

		protected override System.Collections.IEnumerator execute ()
		{
			yield return new ChangeScene(SceneName.Profile);

			Finder.FindOrThrow<ProfileController> ().SetupProfile (Profile);
		}
	}
}
