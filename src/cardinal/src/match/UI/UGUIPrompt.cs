/*
 * Shows the current game prompt text and a cancel button on a canvas group. initialize waits for
 * the match to be initialized before taking the prompt, mulligan and selection sources, and until
 * then updateCards does nothing. Each update compares the prompt's version with cached and
 * re-evaluates only when it changed; SetShow resets cached to force this. The prompt is hidden
 * during a mulligan, for listed keys, for empty text and for text equal to its key.
 */
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.data;
using static L;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.ui.text.parsing;
using ConfigDictionary = System.Collections.Generic.IDictionary< solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration >;

namespace cardinal.src.match.UI {
	public class UGUIPrompt : RenderRequester, IPrompt, IGameObject {
		[SerializeField]
		private CanvasGroup group;

		[SerializeField]
		private GameObject cancelButton;

		/// <summary>
		/// Prompt version last rendered; set to zero by SetShow.
		/// </summary>
		private ulong cached;

		private LocalizedString model;
		private Entities entities;

		private MulliganModel mulligan;
		private HydraSelectionControl selection;
		/// <summary>
		/// Passed to each token parse together with the source entity.
		/// </summary>
		private readonly HashSet<IAttribute> trackedAttributes = new HashSet<IAttribute>();

		[SerializeField]
		private Text text;

		private bool showPrompt, showCancel;

		/// <summary>
		/// Prompts with any of these keys are never shown.
		/// </summary>
		private string[] suppressedTokens = new[] {
			"com.sylevia.hydra.rules.states.PlayCardPhaseState.Prompt1",
			"com.sylevia.hydra.data.abilities.GenericAbilities.AttackAbility.Prompt1",
			"com.sylevia.hydra.data.abilities.GenericAbilities.PlayCreatureAbility.Prompt1",
			"com.sylevia.hydra.selection.prompts.selectToKeep",
		};

		#region Interface

		private readonly int layer = 1;
		public override int Layer => layer;

		UnityEngine.GameObject IGameObject.gameObject => gameObject;

		Transform IGameObject.transform => transform;

		protected override void awake() {
			base.awake();
			// A missing CanvasGroup stops setup, since updateCards writes its alpha.
			if ( group == null ) {
				throw new System.NullReferenceException( $"CanvasGroup required by {GetType()}" );
			}

			SetShow( false );
		}

		protected override void start() {
			base.start();
			StartCoroutine( initialize() );
		}

		private System.Collections.IEnumerator initialize() {
			var match = DataProvider.Get< HydraMatchData >();
			while ( !match.Initialized ) {
				yield return null;
			}

			var trueTimeline = TrueTimelineMatchData.Find();
			entities = trueTimeline.Entities;

			mulligan = match.Mulligan;
			selection = HydraSelectionControl.Get();
			model = trueTimeline.Prompt;
		}

		/// <summary>
		/// Sets the flags and clears cached so that the next update recomputes. That update then
		/// replaces these flags with the values it derives.
		/// </summary>
		public void SetShow( bool showPrompt, bool showCancel = false ) {
			setShow( showPrompt, showCancel );
			cached = 0;
		}

		private void setShow( bool showPrompt, bool showCancel ) {
			this.showPrompt = showPrompt;
			this.showCancel = showCancel;
		}

		protected override void updateCards( ConfigDictionary cards ) {
			if ( model == null || cached == model.Version ) {
				return;
			}

			cached = model.Version;

			var show = !string.IsNullOrEmpty( model.DisplayText );
			if ( show && mulligan.Active ) {
				show = false;
			}

			if ( show ) {
				foreach ( var t in suppressedTokens ) {
					if ( t == model.Key ) {
						show = false;
						break;
					}
				}
			}

			// With localization on, display text equal to its key is treated as a missing prompt:
			// it is hidden and a warning is logged.
			if ( show && !Localizer.Disabled ) {
				if ( model.DisplayText == model.Key ) {
					show = false;
					Debug.LogWarning( $"Missing ability prompt for key {model.Key}" );
				}
			}

			if ( show ) {
				EntityComponent sourceEntity;
				//source display
				if ( selection.SourceID != null && entities.All.TryGetValue( selection.SourceID, out sourceEntity ) ) {
					text.text = DynamicTextParser.ParseText( model.DisplayText, token => DynamicTextParser.ParseTokenToEntityValue( token, trackedAttributes, hydra.attributes.HydraAttributes.Definitions, sourceEntity ) );
				} else {
					text.text = model.DisplayText;
				}
			} else {
				text.text = string.Empty;
			}

			// Cancel is offered only with a visible prompt, when the selection allows cancelling
			// and IgnoreFirst is set.
			setShow( show, show && selection.Buttons.AllowCancel && selection.IgnoreFirst );

			group.alpha = showPrompt ? 1 : 0;
			cancelButton.SetActive( showPrompt && showCancel );
		}

		#endregion

		#region Events

		/// <summary>
		/// Handler that cancels the current selection.
		/// </summary>
		public void Event_CancelSelection() {
			selection.Cancel();
		}

		#endregion
	}
}
