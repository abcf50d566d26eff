/*
 * Binds the audio settings data to two volume sliders and two mute toggles. Each model change
 * copies all four values into the controls. The public handlers write control values back into the
 * model.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.input.click;
using solnerex.core.data.providers;

namespace cardinal.src.settings
{
	public class AudioSettingsRender : Subscriber<AudioSettingsData>
	{
		/// <summary>
		/// Step used by IncrementSlider and DecrementSlider; at its default of zero, both leave the
		/// volume unchanged.
		/// </summary>
		[SerializeField]
		private float clickChangeAmt = 0f;

		[SerializeField]
		private Slider musicVolumeRender = null;

		[SerializeField]
		private Toggle musicMutedRender = null;

		[SerializeField]
		private Slider sfxVolumeRender = null;

		[SerializeField]
		private Toggle sfxMutedRender = null;

		protected override void modelChanged()
		{
			base.modelChanged();

			musicVolumeRender.value = model.MusicVolume;
			sfxVolumeRender.value = model.SFXVolume;
			sfxMutedRender.isOn = model.SFXMuted;
			musicMutedRender.isOn = model.MusicMuted;
		}

		public void AdjustMusicVolume(float newValue)
		{
			model.MusicVolume = newValue;
		}

		public void AdjustSFXVolume(float newValue)
		{
			model.SFXVolume = newValue;
		}

		public void MusicMutedChanged(bool newValue)
		{
			model.MusicMuted = newValue;
		}

		public void SFXMutedChanged(bool newValue)
		{
			model.SFXMuted = newValue;
		}

		public void SFXDragEnded()
		{
		}

		public void IncrementSlider(string sliderName)
		{
			adjustSlider(sliderName, clickChangeAmt);
		}

		public void DecrementSlider(string sliderName)
		{
			adjustSlider(sliderName, -clickChangeAmt);
		}

		/// <summary>
		/// sliderName must be "Music" or "SFX". The new value is the model's volume plus amount,
		/// clamped to 0..1; for example, 0.95 plus 0.1 gives 1. Only the slider is set here, not
		/// the model.
		/// </summary>
		private void adjustSlider(string sliderName, float amount)
		{
			float value = 0f;
			Slider editSlider = null;

			switch(sliderName)
			{
				case "Music":
					editSlider = musicVolumeRender;
					value = Mathf.Clamp01(model.MusicVolume + amount);
					break;
				case "SFX":
					editSlider = sfxVolumeRender;
					value = Mathf.Clamp01(model.SFXVolume + amount);
					break;
			}

			editSlider.value = value;
		}
	}
}
