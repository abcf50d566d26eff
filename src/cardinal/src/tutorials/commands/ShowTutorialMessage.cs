/*
 * Shows a tutorial message at most once, using a writable bool setting as a still-to-show flag.
 * The command checks the flag, hands a message model to the scene's TutorialProvider, then sets
 * the flag to false and yields until that save request completes.
 */
using System.Collections;
using cardinal.tutorial;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.settings;
using UnityEngine;

namespace cardinal.src.tutorials.commands
{
	// plays a tutorial pop up as part of a command sequence.
	public class ShowTutorialMessage : Command
	{
		/// <summary>
		/// True while the message has not been shown yet; execute writes false after handing over
		/// the message.
		/// </summary>
		readonly IWritableSetting<bool> setting;
        readonly LocalizedString message;
        readonly bool withoutVO;
        readonly TutorialMessageModel.TutorialCloseMethod closeMethod;

		public ShowTutorialMessage( IWritableSetting<bool> setting, LocalizedString message, bool withoutVO, TutorialMessageModel.TutorialCloseMethod closeMethod )
		{
			this.message = message;
			this.setting = setting;
			this.withoutVO = withoutVO;
			this.closeMethod = closeMethod;
		}

        public ShowTutorialMessage( IWritableSetting<bool> setting, string message, bool withoutVO, TutorialMessageModel.TutorialCloseMethod closeMethod ) : this( setting, new LocalizedString( message ), withoutVO, closeMethod )
        { }

		/// <summary>
		/// These shorter overloads default to having voice-over and to the OK close method.
		/// </summary>
		public ShowTutorialMessage( IWritableSetting<bool> setting, LocalizedString message ) : this( setting, message, false, TutorialMessageModel.TutorialCloseMethod.OK )
		{ }

        public ShowTutorialMessage( IWritableSetting<bool> setting, string message ) : this( setting, new LocalizedString( message ) )
        { }

		protected override IEnumerator execute()
		{
			// A false flag means the message was already shown, so the command only logs a warning
			// and ends.
			if ( setting.Get() == false )
			{
				Debug.LogWarning( string.Format( "Tutorial dialog already shown - {0}", message ) );
				yield break;
			}

			var provider = TutorialProvider.Find();

			provider.Message = new TutorialMessageModel() { Text = message, HasVO = !withoutVO, CloseMethod = closeMethod };
			// The command yields each frame until the save request completes, so it ends only once
			// the write has settled.
			var request = setting.Set( false );
			while ( !request.Completed )
				yield return null;

			// A failed save is only logged; the message has already been handed to the provider
			// and the command still ends normally.
			if ( !request.Success )
				Debug.LogError( string.Format( "Could not save tutorial setting - {0}", message ) );
        }
    }
}
