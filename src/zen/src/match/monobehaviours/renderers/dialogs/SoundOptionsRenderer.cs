/*
 * Binds two toggles to the audio controller's music and sound mute flags, and saves the model on
 * every change.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using zen.src.menus;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	internal class SoundOptionsRenderer : DialogRenderer
	{
		public override IEnumerator Show()
		{
			// The controller is looked up on the first showing and reused after that.
			if (this.controller == null)
			{
				this.controller = Finder.FindOrThrow<HydraAudioController>();
			}
			// Listeners are added on each show and removed in Hide.
			this.MusicMuted.onValueChanged.AddListener(new UnityAction<bool>(this.MusicValueChanged));
			this.SoundsMuted.onValueChanged.AddListener(new UnityAction<bool>(this.SoundValueChanged));
			// Setting isOn after the listeners are added fires them when the value differs, which
			// writes the value back to the model and saves it.
			this.MusicMuted.isOn = this.controller.Model.MusicMuted;
			this.SoundsMuted.isOn = this.controller.Model.SFXMuted;
			yield return CommandUtil.Execute(base.Show());
			yield break;
		}

		public override void Hide()
		{
			this.MusicMuted.onValueChanged.RemoveListener(new UnityAction<bool>(this.MusicValueChanged));
			this.SoundsMuted.onValueChanged.RemoveListener(new UnityAction<bool>(this.SoundValueChanged));
			base.Hide();
		}

		private void MusicValueChanged(bool newValue)
		{
			this.controller.Model.MusicMuted = newValue;
			this.controller.Model.Save();
		}

		private void SoundValueChanged(bool newValue)
		{
			this.controller.Model.SFXMuted = newValue;
			this.controller.Model.Save();
		}

		[SerializeField]
		private Toggle MusicMuted = null;

		[SerializeField]
		private Toggle SoundsMuted = null;

		private HydraAudioController controller = null;
	}
}
