/*
 * Plays overheal particle effects: glow runs while health exceeds fullHealth, and flash fires once
 * whenever health rises while already at or above fullHealth. If the model carries
 * DisableEffectsForMatchHistory, the object destroys itself on its first dirty update.
 */
using UnityEngine;

using cardinal.src.match.history;
using solnerex.core;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.match.data;

namespace cardinal.src.match.staminaAvatar {
	public class AvatarHealthOverfill : VersionedSubscriber<HydraHealth> {
		[SerializeField]
		private ParticleSystem glow;

		[SerializeField]
		private ParticleSystem flash;

		[SerializeField]
		private int fullHealth = 30;

		private int cachedHealth;
		private bool effectsDisabled = true;

		private void Awake () {
			var glowMain = this.glow.main;
			glowMain.playOnAwake = false;
			this.glow.Stop ();
		}

		protected override void modelChanged () {
			base.modelChanged ();
			this.effectsDisabled = this.model.Has<DisableEffectsForMatchHistory> ();
			this.cachedHealth = this.model.Value ?? 0;
		}

		protected override void dirtyUpdate () {
			if ( this.effectsDisabled ) {
				Destroy ( this.gameObject );
			}

			// For example, with fullHealth 30, going from 30 to 32 starts the glow and flashes,
			// while going from 28 to 32 only starts the glow.
			var newHealth = this.model.Value ?? 0;
			var fullGlow = !this.effectsDisabled && this.model.Value > this.fullHealth;
			var fullFlash = !this.effectsDisabled && this.cachedHealth >= this.fullHealth && newHealth > this.cachedHealth;
			this.cachedHealth = newHealth;

			if ( fullGlow != this.glow.isPlaying ) {
				if ( fullGlow ) {
					this.glow.Play ();
				} else {
					this.glow.Stop ();
				}
			}

			if ( fullFlash ) {
				this.flash.Play ();
			}
		}
	}
}
