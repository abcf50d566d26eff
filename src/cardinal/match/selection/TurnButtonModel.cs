/*
 * Works out which of four states the end-turn button should show. It uses the match phase, the
 * active player, the selection buttons and the hint indicators. The state is kept in a versioned
 * property whose changes mark this model dirty. Reading Version or CurrentState recomputes the
 * state first, so a caller polling Version sees the bump caused by its own read. Recomputing
 * happens only once the match is initialized, and only when the sum of the four source versions
 * has changed.
 */
namespace cardinal.match.selection
{
    using solnerex.core.data.providers;
using cardinal.match.data;
    using cardinal.src.match;
    using cardinal.src.match.selection;
    using solnerex.core;
    using solnerex.core.match;
    using hydra.enums;

    /// <summary>
    /// Simple view-model-like class for the <see cref="TurnButtonRenderer"/>.
    /// </summary>
    public class TurnButtonModel : VersionedModel
    {
        public enum State
        {
            Opponent,
            PlayerIdle,
            PlayerOfferOptions,
            PlayerOfferNoOptions,
        }

        private readonly HydraSelectionControl selection;
        private readonly OverflowUI overflow;
        private readonly SelectionButtonsModel buttonModel;
        private readonly HintingModel hintingModel;
        private readonly VersionedProperty<State> _state;
        private readonly HydraMatchData match;
        private HydraPlaymatData phase;
        private PlaymatActivePlayer activePlayer;
        /// <summary>
        /// Sum of the four source versions at the last recompute.
        /// </summary>
        private ulong cached;

        public TurnButtonModel()
        {
            this.selection = HydraSelectionControl.Get();
            this.buttonModel = this.selection.Buttons;
            this.hintingModel = this.selection.Indicators;

            this.match = DataProvider.Get<HydraMatchData>();

            this._state = new VersionedProperty<State>(this.markDirty);

            overflow = Finder.FindOrThrow<OverflowUI>();
        }

        private State state
        {
            get
            {
                return this._state.Value;
            }
            set
            {
                this._state.Value = value;
            }
        }
        public State CurrentState
        {
            get
            {
                this.updateState();
                return this.state;
            }
        }

        private void updateState()
        {
            if (this.match.Initialized)
            {
                if (this.activePlayer == null)
                {
                    // The active player and phase entities are looked up once and then reused.
                    this.activePlayer = this.match.Entities.Playmat.GetOne<PlaymatActivePlayer>();
                }
                if (this.phase == null)
                {
                    this.match.Entities.Playmat.GetOne<HydraPlaymatData>(out this.phase);
                }
                var cachedPossibility = this.buttonModel.Version + this.hintingModel.Version + this.activePlayer.Version + this.phase.Version;
                if (this.cached != cachedPossibility)
                {
                    this.cached = cachedPossibility;
                    // The state is Opponent when no phase is set yet, during the StartGame phase,
                    // or while another account is active.
                    if (!this.phase.Phase.HasValue || this.phase.Phase == Phases.StartGame || this.activePlayer.ActivePlayer != this.match.Player1AccountID)
                    {
                        this.state = TurnButtonModel.State.Opponent;
                    }
                    else if (this.buttonModel.AllowPass && overflow.DestinationPile == null && !this.selection.InReaction)
                    {
                        // A server-suggested pass, or nothing left selectable, gives the plain
                        // pass state; otherwise the warning variant is used.
                        if (this.buttonModel.ServerSuggestedPass || this.hintingModel.Selectable.Count == 0)
                        {
                            this.state = TurnButtonModel.State.PlayerOfferNoOptions;
                        }
                        else
                        {
                            this.state = TurnButtonModel.State.PlayerOfferOptions;
                        }
                    }
                    else
                    {
                        this.state = TurnButtonModel.State.PlayerIdle;
                    }
                }
            }
        }


        public override ulong Version
        {
            get
            {
                this.updateState();
                return base.Version;
            }
        }
    }
}
