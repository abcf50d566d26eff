/*
 * Drives a card tile's animator from a colour set, mapping the first colour to the left parameter
 * and the last to the right as integer IDs. Each burst method stops the running routine and starts
 * a coroutine. The coroutine waits for the animator to initialize, optionally plays a sound,
 * reapplies the colours and sets the burst flag. After a delay it either starts a looping hint
 * sound or fires EffectsOff. Disabling the component stops a hint sound that is still playing.
 */
namespace cardinal.src.card
{
	using solnerex.core.coroutine;
	using cardinal.data;
	using hydra.enums;
	using System.Collections;
	using UnityEngine;

	public class CardTileEffectRender : VersionedSubscriber<ColorsData>
	{
		private string animationID_ColorLeft = "ColorLeft";
		private string animationID_ColorMonoRight = "ColorMonoRight";
		private string animationID_BurstFromCard = "BurstFromCard";
		private string animationID_BurstFromTile = "BurstFromTile";

		[SerializeField]
		private Animator animatorControl;

		/// <summary>
		/// Used instead of delayToShow when runEffect is called with burstFromCard true.
		/// </summary>
		[SerializeField]
		private float delayToShowFromCard = 1.2f;

		[SerializeField]
		private float delayToShow = 0.2f;

		[SerializeField]
		private string soundMorph = "Db_cardtilemorph";

		[SerializeField]
		private string soundPickup = "Db_tilepickup";

		[SerializeField]
		private string soundDrop = "Db_tiledrop";

		private SOLNEREXCoroutine routine;

		private AudioObject hintSound;

		private Colors color1;
		private Colors color2;

		/// <summary>
		/// Lets the caller choose whether a hint follows and whether the drop sound replaces the
		/// usual one; BurstFromCard and BurstFromTile always hint.
		/// </summary>
		public void Burst(bool hintAfterBurst, bool playBurstSound, bool useAltSound )
		{
			reset();

			routine = new SOLNEREXCoroutine(this, runEffect(animationID_BurstFromCard, hintAfterBurst, playBurstSound, useAltSound, false ) );
		}

		public void BurstFromCard(bool playBurstSound)
		{
			reset();

			routine = new SOLNEREXCoroutine(this, runEffect(animationID_BurstFromCard, true, playBurstSound , false, false));
		}

		public void BurstFromTile(bool playBurstSound)
		{
			reset();

			routine = new SOLNEREXCoroutine(this, runEffect(animationID_BurstFromTile, true, playBurstSound, false, false));
		}

		/// <summary>
		/// Stopping the old routine keeps two bursts from driving the animator at once.
		/// </summary>
		private void reset()
		{
			if(routine != null)
			{
				routine.Stop();
			}
		}

		protected override void onEnable()
		{
			base.onEnable();
			// Reapplies the colours on enable, because changes made while inactive may not have
			// reached the animator.
			if(model != null)
			{
				updateColorRender();
			}

		}

		protected override void onDisable()
		{
			base.onDisable();
			// A hint sound that has already finished keeps its reference here; a sound still
			// playing is stopped and its reference dropped.
			if(hintSound != null && hintSound.IsPlaying())
			{
				hintSound.Stop();
				hintSound = null;
			}
		}

		protected override void dirtyUpdate()
		{
			updateColorRender();
		}

		private void updateColorRender()
		{
			int idx = 0;
			// The first colour fills both slots and each later one overwrites color2, so
			// [Strength, Willpower] gives left 1 and right 3, and [Agility] gives 4 for both; an
			// empty set leaves both fields unchanged.
			foreach (Colors colorType in model) 
			{
				if( idx == 0 )
				{
					color1 = colorType;
					color2 = colorType;
				}
				else if( idx > 0 )
				{
					color2 = colorType;
				}

				idx++;
			}

			// Before initialization the parameters are skipped; runEffect sets them again once the
			// animator is ready.
			if( animatorControl.isInitialized )
			{
				animatorControl.SetInteger (animationID_ColorLeft, getColorID (color1));
				animatorControl.SetInteger (animationID_ColorMonoRight, getColorID (color2));
			}
		}

		private int getColorID(Colors color )
		{
			switch (color) 
			{
			case Colors.Endurance:
				return 5;
			case Colors.Intelligence:
				return 2;
			case Colors.Agility:
				return 4;
			case Colors.Strength:
				return 1;
			case Colors.Willpower:
				return 3;
			// Any colour not listed above maps to 6.
			default:
				return 6;
			}
		}

		private IEnumerator runEffect(string animationKey, bool hint, bool playBurstSound , bool useAltSound, bool burstFromCard )
		{
			while(animatorControl.isInitialized == false )
			{
				yield return null;
			}

			// burstFromCard selects delayToShowFromCard and the morph sound, while useAltSound
			// replaces either sound with the drop sound.
			float delay = !burstFromCard ? delayToShow : delayToShowFromCard;

			if( playBurstSound )
			{
				string soundToPlay = !burstFromCard ? soundPickup : soundMorph;
				if( useAltSound )
				{
					soundToPlay = soundDrop;
				}

				AudioController.Play(soundToPlay);
			}

			animatorControl.SetInteger (animationID_ColorLeft, getColorID (color1));
			animatorControl.SetInteger (animationID_ColorMonoRight, getColorID (color2));

			animatorControl.SetBool (animationKey, true);

			yield return new WaitForSeconds (delay);

			if( hint )
			{
				// Stops any earlier hint loop before starting a new one, so only the latest loop
				// is held.
				if(hintSound != null && hintSound.IsPlaying())
				{
					hintSound.Stop();
				}
				hintSound = AudioController.Play("Db_tileholdloop");
			}
			else
			{
				animatorControl.SetTrigger ("EffectsOff");
			}
		}
	}
}
