/*
 * Drives the animator of one store landing tile, either packs or tickets. On start it pushes the
 * tile number and a drop trigger. Hover is mirrored into a bool, and each frame a disabled bool is
 * set from Interactable. A primary click on an interactable tile, while the shared scene
 * transition is not already leaving, marks the transition as leaving, disables the back button,
 * plays the press animation and sound, and changes to the matching store scene.
 * StoreFrontHandleSceneTransition then reads IsSelected to choose between PresentSelected and
 * Exit, and it polls HasExited.
 */
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.scenes;
using cardinal.src.ui;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.ui;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core.switchboard;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(MouseOver))]
    public class ConfigureStoreLandingAnimator : MonoBehaviour
    {
        /// <summary>
        /// The values feed the TileNumber animator integer. A tile left at the default 0 matches
        /// neither name, so it is always interactable and a click on it changes no scene.
        /// </summary>
        public enum StoreButtonTile
        {
            Packs = 1,
            Tickets = 3
        }
        [SerializeField]
        private StoreButtonTile tile = 0;

        [SerializeField]
        private string tileNumberAnimParameterName = "TileNumber";

        [SerializeField]
        private string pressedAnimParameterName = "Pressed";

        [SerializeField]
        private string mouseOverAnimParameterName = "Over";

        [SerializeField]
        private string exitAnimParameterName = "Exit";

        [SerializeField]
        private string dropAnimParameterName = "Drop";

        [SerializeField]
        private string presentSelectedAnimParameterName = "Present";

        [SerializeField]
        private string disabledBoolAnimParemterName = "Disabled";

        /// <summary>
        /// A BackButton among this object's children is disabled when this tile is selected.
        /// </summary>
        [SerializeField]
        private GameObject backButtonInstantiator = null;

        private PlayAudioSound playAudio;

        private Animator animator;
        /// <summary>
        /// Set through SetHasExited. The store front transition keeps waiting until every assigned
        /// tile reports it.
        /// </summary>
        public bool HasExited = false;

        private bool isSelected;

        public bool IsSelected => isSelected;
        private FeatureLocks locks;
        private FeatureSwitchboard bulwark;
        private StoreFrontHandleSceneTransition sceneTransitions;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            playAudio = GetComponent<PlayAudioSound>();
            // Listeners are added in Awake and removed in OnDestroy, so they stay registered even
            // if Start disables the component.
            GetComponent<MouseOver>().AddListener<MouseOver.Changed>( mouseOverChanged );
            transform.AddListener<ClickedEvent>(tileSelected);
        }

        protected void Start() 
        {
            // The tile number and drop trigger are sent before the account check, so the drop
            // plays even when the component then disables itself.
            animator.SetInteger(tileNumberAnimParameterName, (int) tile);
            animator.SetTrigger(dropAnimParameterName);

            var accountProvider = Finder.FindOrThrow<AccountProvider>();
            // If the account is not ready, disabling stops Update, and locks, bulwark and
            // sceneTransitions stay unset.
            if (!accountProvider.Initialized)
            {
                enabled = false;
                return;
            }
            accountProvider.Account.GetOne(out locks);
            Finder.FindOrThrow(out bulwark);
            Finder.FindOrThrow(out sceneTransitions);
        }

        protected void OnDestroy()
        {
            GetComponent<MouseOver>().RemoveListener<MouseOver.Changed>( mouseOverChanged );
            transform.RemoveListener<ClickedEvent>(tileSelected);
        }

        private void mouseOverChanged(MouseOver.Changed change)
        {
            animator.SetBool(mouseOverAnimParameterName, change.MouseOver.IsOver);
        }

        /// <summary>
        /// Only the tickets tile can be blocked. It is interactable when arena solo is unlocked,
        /// the realcurrencyfeature switch is open and the unlock animation preference is no longer
        /// set. For example, unlocked and open with the preference still true gives false until
        /// UnlockAnimationFinished clears it.
        /// </summary>
        public bool Interactable
        {
            get
            {
                bool interactable = true;
                if (tile == StoreButtonTile.Tickets)
                {
                    if (locks.ArenaSoloLocked)
                    {
                        interactable = false;
                    }
                    else
                    {
                        interactable = bulwark.GetStatus("realcurrencyfeature").Open && !Prefs.ShowStoreArenaUnlockAnim.Get().Get();
                    }
                }

                return interactable;
            }
        }

        // Assign to animation
        public void LockAnimationFinished()
        {
            // When the tickets tile is unlocked but its unlock animation is still flagged, this
            // triggers that animation. UnlockAnimationFinished then clears the flag, which lets
            // Interactable turn true.
            if (tile == StoreButtonTile.Tickets && !locks.ArenaSoloLocked)
            {
                if (Prefs.ShowStoreArenaUnlockAnim.Get().Get())
                {
                    animator.SetTrigger("UnlockArenaTickets");
                }
            }
        }

        // Called from animation
        public void UnlockAnimationFinished()
        {
            if (tile == StoreButtonTile.Tickets)
                Prefs.ShowStoreArenaUnlockAnim.Set(false);
        }
        
        private void tileSelected(ClickedEvent click)
        {
            // The Leaving check lets only the first qualifying click act, because SignalLeaving
            // flips the flag on the transition that every tile shares.
            if (Interactable && click.IsPrimaryPress() && !sceneTransitions.Leaving)
            {
                sceneTransitions.SignalLeaving();
                backButtonInstantiator.GetComponentInChildren<BackButton>().Disable();
                animator.SetTrigger(pressedAnimParameterName);
                // The scene transition reads this to present this tile instead of dismissing it.
                isSelected = true;
                playAudio.Play();
                if(tile == StoreButtonTile.Packs)
                {
                    new ChangeScene(SceneName.PacksStore, false, true).Execute();
                }
                else if(tile == StoreButtonTile.Tickets)
                {
                    new ChangeScene(SceneName.TicketsStore, false, true).Execute();
                }
            }
        }

        public void Exit()
        {
            animator.SetTrigger(exitAnimParameterName);
        }

        public void PresentSelected()
        {
            animator.SetTrigger(presentSelectedAnimParameterName);
        }

        public void SetHasExited()
        {
            HasExited = true;
        }

        public void DeselectStore()
        {
            // Clearing selection makes the transition treat this tile like any other and send it
            // Exit.
            animator.SetBool(pressedAnimParameterName, false);
            isSelected = false;
        }

        private void Update()
        {
            // Interactable is recomputed every frame, so the disabled bool follows the lock, the
            // feature switch and the preference.
            animator.SetBool(disabledBoolAnimParemterName, !Interactable);
        }
    }
}
