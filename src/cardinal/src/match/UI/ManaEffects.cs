/*
 * Plays short effects when the mana Current value changes: a gain lights fill slots and a glow
 * center, a loss lights spend slots and a spend center, and each kind fires its UnityEvent once
 * per update. The slots are the children of powerFillRoot and powerSpendRoot, gathered and hidden
 * in Awake and indexed by mana position. previousCurrent carries the last value between dirty
 * updates, and activate restarts an effect and tracks one deactivation coroutine per effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.match.UI {
	public class ManaEffects : VersionedSubscriber<HydraMana> {
		[SerializeField]
		private Transform powerFillRoot;

		[SerializeField]
		private Transform powerSpendRoot;

		[SerializeField]
		private GameObject powerSpendCenter;

		[SerializeField]
		private GameObject powerGlowCenter;

		[SerializeField]
		private float powerFillDuration = 3.5f;

		[SerializeField]
		private float powerSpendDuration = 2.8f;

		[SerializeField]
		private float powerSpendCenterDuration = 4.05f;

		[SerializeField]
		private float powerGlowCenterDuration = 4.01f;

		[SerializeField]
		private UnityEvent onManaFill;

		[SerializeField]
		private UnityEvent onManaSpent;

		private Transform[] fills;
		private Transform[] spends;
		private int previousCurrent;
		private bool first = true;

		private Dictionary<GameObject, Coroutine> deactivations = new Dictionary<GameObject, Coroutine> ();

		private void Awake () {
			this.fills = new Transform[this.powerFillRoot.childCount];
			this.spends = new Transform[this.powerSpendRoot.childCount];

			var index = 0;
			foreach ( Transform child in this.powerFillRoot.transform ) {
				this.fills[index] = child;
				index++;
				child.gameObject.SetActive ( false );
			}

			index = 0;
			foreach ( Transform child in this.powerSpendRoot.transform ) {
				this.spends[index] = child;
				index++;
				child.gameObject.SetActive ( false );
			}

			this.powerSpendCenter.gameObject.SetActive ( false );
			this.powerGlowCenter.gameObject.SetActive ( false );
		}

		protected override void dirtyUpdate () {
			// The first dirty update only records the starting value, so the initial mana state
			// plays no effects.
			if ( first ) {
				first = false;
			} else {
				bool fillUsed = false;
				// Lights slots from the old value up to just below the new one; for example,
				// previous 3 and current 5 light fills[3] and fills[4]. A null Current lights
				// nothing.
				for ( var i = 0; i < this.fills.Length; i++ ) {
					if ( this.model.Current != null && i < this.model.Current && i >= this.previousCurrent ) {
						fillUsed = true;
						this.activate ( this.fills[i].gameObject, this.powerFillDuration );
					}
				}
				if ( fillUsed ) {
					this.activate ( this.powerGlowCenter, this.powerGlowCenterDuration );
					this.onManaFill.Invoke ();
				}

				bool spendUsed = false;
				// Mirrors the fill loop for a drop; for example, previous 5 and current 2 light
				// spends[2], spends[3] and spends[4].
				for ( var i = 0; i < this.spends.Length; i++ ) {
					if ( this.model.Current != null && i >= this.model.Current && i < this.previousCurrent ) {
						spendUsed = true;
						this.activate ( this.spends[i].gameObject, this.powerSpendDuration );
					}
				}
				if ( spendUsed ) {
					this.activate ( this.powerSpendCenter, this.powerSpendCenterDuration );
					this.onManaSpent.Invoke ();
				}
			}
			this.previousCurrent = this.model.Current ?? 0;
		}

		private void activate ( GameObject effect, float duration ) {
			// A zero or negative duration leaves the effect untouched.
			if ( duration > 0f ) {
				// An effect that is still showing has its pending deactivation stopped and is
				// toggled off before on, so it restarts and the dictionary never holds two entries
				// for it.
				if ( effect.activeSelf ) {
					Coroutine running;
					if ( this.deactivations.TryGetValue ( effect, out running ) ) {
						this.StopCoroutine ( running );
						this.deactivations.Remove ( effect );
					}
					effect.SetActive ( false );
				}
				effect.SetActive ( true );
				this.deactivations.Add ( effect, this.StartCoroutine ( this.deactivateAfterDelay ( effect, duration ) ) );
			}
		}

		protected override void onDestroy () {
			this.onManaFill.RemoveAllListeners ();
			this.onManaSpent.RemoveAllListeners ();
		}

		private IEnumerator deactivateAfterDelay ( GameObject effect, float duration ) {
			yield return new WaitForSeconds ( duration );
			effect.SetActive ( false );
			this.deactivations.Remove ( effect );
		}
	}
}
