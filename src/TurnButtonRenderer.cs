/*
 * Shows one of four button objects to match the turn button model's state. A click in a
 * pass-offering state tells the selection control to pass and plays the press effect. Update polls
 * the model's Version every frame and refreshes the objects only when it differs from the last
 * value applied.
 */
using UnityEngine;
using cardinal.match.selection;
using cardinal.src.match.selection;

public class TurnButtonRenderer : MonoBehaviour
{
    [SerializeField]
    private GameObject inactive;
    [SerializeField]
    private GameObject idle;
    [SerializeField]
    private GameObject pass;
    [SerializeField]
    private GameObject passWarning;
    [SerializeField]
    private ParticleSystem pressEffect;

    private TurnButtonModel model;
    private HydraSelectionControl selection;
    private ulong cached;

    private void Awake()
    {
        this.model = new TurnButtonModel();
        // Applies the Opponent visuals at once, before the first Update compares versions.
        updateState(TurnButtonModel.State.Opponent);//seems safer to do this...
    }
    private void Start()
    {
        this.selection = HydraSelectionControl.Get();
    }

    private void Update()
    {
        if (this.cached != this.model.Version)
        {
            cached = this.model.Version;
            updateState(this.model.CurrentState);
        }
    }
    private void updateState(TurnButtonModel.State state)
    {
        // The four comparisons cover the four enum members, so exactly one object is active for
        // any state.
        this.inactive.SetActive(state == TurnButtonModel.State.Opponent);
        this.idle.SetActive(state == TurnButtonModel.State.PlayerIdle);
        this.pass.SetActive(state == TurnButtonModel.State.PlayerOfferNoOptions);
        this.passWarning.SetActive(state == TurnButtonModel.State.PlayerOfferOptions);
    }
    public void Click()
    {
        // Only the two pass-offering states respond, so clicks while idle or during the opponent's
        // turn do nothing.
        if (this.model.CurrentState == TurnButtonModel.State.PlayerOfferNoOptions || this.model.CurrentState == TurnButtonModel.State.PlayerOfferOptions)
        {
            this.selection.Pass();
            this.pressEffect.Play();
        }
    }
}
