/*
 * Drives a landing-screen feature button whose look, clickability and tooltip follow one of three
 * states: available, locked by the account's feature locks (or held locked until its unlock intro
 * plays), or closed by a switchboard entry. Start resolves the session, the switchboard and the
 * account locks once. Update then recomputes the state only when the summed versions of
 * switchboard and locks change. An animator state behaviour calls IntroComplete, which clears the
 * unlock-animation preference and refreshes the state. Clicks on a button that is not available
 * post a tutorial message with the matching text and voice-over flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.core.switchboard;
using solnerex.core.ui.ugui.tooltips;
using cardinal.preferences;

namespace cardinal.src.landing
{
    [RequireComponent(typeof(Button), typeof(Animator), typeof(StringTooltipSource))]
    public class Lockable3DFeatureButton : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Selects which lock flag, preference and switchboard keys getStatus checks; a value
        /// outside the handled cases logs a warning and counts as available.
        /// </summary>
        [SerializeField]
        private LockableFeatures feature;
        /// <summary>
        /// The tooltip strings are localization keys: dirtyUpdate passes them through L.LT for the
        /// hover tooltip, and clicks wrap them as LocalizedString for the tutorial message.
        /// </summary>
        [SerializeField]
        private string unlockedTooltip;
        [SerializeField]
        private string lockedTooltip;
        [SerializeField]
        private bool lockedVO;
        [SerializeField]
        private string bulwarkTooltip;
        [SerializeField]
        private bool bulwarkVO;

        private Button button;
        private Animator animator;
        private StringTooltipSource tooltipSource;
        private SessionProvider session;
        private FeatureSwitchboard bulwark;
        private FeatureLocks locks;

        /// <summary>
        /// Stays false until the animator reaches its intro-complete state; while false, a feature
        /// whose unlock-animation preference is still set stays locked so the unlock can be shown.
        /// </summary>
        private bool introComplete = false;
        /// <summary>
        /// Last combined version seen; Update compares it with version to detect changes.
        /// </summary>
        private ulong cached;

        /// <summary>
        /// The numeric values are written to the animator's LockStatus integer, so reordering them
        /// changes what the animator receives.
        /// </summary>
        private enum Status
        {
            Available = 0,
            Locked = 1,
            Bulwarked = 2
        }

        private void Awake()
        {
            animator = GetComponent<Animator>();
            button = GetComponent<Button>();
            tooltipSource = GetComponent<StringTooltipSource>();

            // Stays disabled until dirtyUpdate finds the status Available; without an initialized
            // session it is never enabled.
            button.interactable = false;
        }

        private void Start()
        {
            Finder.FindOrThrow(out session);

            if (session.Initialized)
            {
                bulwark = Finder.FindOrThrow<FeatureSwitchboard>();

                AccountProvider accountProvider = Finder.FindOrThrow<AccountProvider>();
                locks = accountProvider.Account.GetOne<FeatureLocks>();

                // Seeding cached before the first refresh means the next Update sees no change;
                // the call below sets the initial state.
                cached = version;
                dirtyUpdate();
            }
            else
            {
                // Disabling the component stops Update, so bulwark and locks are never used while
                // they are unset.
                enabled = false;
            }
        }

        private ulong version
        {
            get
            {
                // Either source bumping its version changes the sum, e.g. 3 + 5 = 8 becomes 3 + 6
                // = 9, which triggers a refresh.
                return bulwark.Version + locks.Version;
            }
        }

        private void Update()
        {
            if (session.Initialized && cached != version)
            {
                cached = version;
                dirtyUpdate();
            }
        }

        private Status getStatus()
        {
            bool locked;
            bool bulwarked;

            switch (feature)
            {
                case LockableFeatures.SoloArena:
                    // Also locked while the intro is unfinished and the unlock-animation
                    // preference is set, so the button opens only after its unlock animation.
                    locked = locks.ArenaSoloLocked || (!introComplete && Prefs.ShowArenaSoloUnlockAnim);
                    bulwarked = !bulwark.GetStatus("DraftPvE").Open;
                    break;

                case LockableFeatures.VersusArena:
                    locked = locks.ArenaVersusLocked || (!introComplete && Prefs.ShowArenaVsUnlockAnim);
                    bulwarked = !bulwark.GetStatus("DraftPvP").Open;
                    break;

                case LockableFeatures.Battle:
                    locked = locks.BattleLocked || (!introComplete && Prefs.ShowBattleUnlocksAnim);
                    // Battle counts as switched off only when both the PvP and the PvE entries are
                    // closed.
                    bulwarked = !(bulwark.GetStatus("matchpvpfeature").Open ||
                                  bulwark.GetStatus("matchpvefeature").Open);
                    break;

                case LockableFeatures.Quests:
                    // Quests has no switchboard entry and no intro hold.
                    locked = locks.QuestsLocked;
                    bulwarked = false;
                    break;

                case LockableFeatures.Gauntlet:
                    // Gauntlet reuses the versus-arena lock and preference but checks its own
                    // switchboard key.
                    locked = locks.ArenaVersusLocked || (!introComplete && Prefs.ShowArenaVsUnlockAnim);
                    bulwarked = !bulwark.GetStatus("gauntlet").Open;
                    break;

                default:
                    locked = false;
                    bulwarked = false;
                    Debug.LogWarning("Lockable3DFeatureButton has unexpected value: " + feature);
                    break;
            }

            // The lock takes precedence: a feature both locked and switched off reports Locked.
            return locked ? Status.Locked : bulwarked ? Status.Bulwarked : Status.Available;
        }

        public void IntroComplete()
        {
            introComplete = true;
            // Preferences are cleared only for features that are actually unlocked, so a
            // still-locked feature keeps its pending unlock animation; Quests and Gauntlet have no
            // case there.
            clearUnlockPrefsIfNeeded();
            dirtyUpdate();
        }

        private void clearUnlockPrefsIfNeeded() 
        {
            if (session.Initialized)
            {
                switch (feature)
                {
                    case LockableFeatures.SoloArena:
                        if(!locks.ArenaSoloLocked && Prefs.ShowArenaSoloUnlockAnim) Prefs.ShowArenaSoloUnlockAnim.Set(false);
                        break;

                    case LockableFeatures.VersusArena:
                        if(!locks.ArenaVersusLocked && Prefs.ShowArenaVsUnlockAnim) Prefs.ShowArenaVsUnlockAnim.Set(false);
                        break;

                    case LockableFeatures.Battle:
                        if(!locks.BattleLocked && Prefs.ShowBattleUnlocksAnim) Prefs.ShowBattleUnlocksAnim.Set(false);
                        break;
                }
            }
        }

        private void dirtyUpdate()
        {
            if (session.Initialized)
            {
                Status status = getStatus();
                // Only Available buttons are interactable, but OnPointerClick still receives
                // clicks on the others, so it can explain why they are unavailable.
                button.interactable = status == Status.Available;
                animator.SetInteger("LockStatus", (int)status);
                tooltipSource.TooltipString = L.LT(getTooltip(status));
            }
        }

        private string getTooltip(Status status)
        {
            if (status == Status.Available)
            {
                return unlockedTooltip;
            }
            else if (status == Status.Bulwarked)
            {
                return bulwarkTooltip;
            }
            else
            {
                return lockedTooltip;
            }
        }

        private void showMessage(string tooltip, bool hasVO)
        {
            // FindOrThrow throws if no tutorial provider is registered.
            var tutorial = Finder.FindOrThrow<cardinal.tutorial.TutorialProvider>();
            tutorial.Message = new cardinal.src.tutorials.TutorialMessageModel()
            {
                Text = new LocalizedString(tooltip),
                HasVO = hasVO,
            };
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // The status is recomputed at click time; clicks on an Available button do nothing
            // here.
            Status status = getStatus();
            if (status == Status.Locked)
            {
                showMessage(lockedTooltip, lockedVO);
            }
            else if (status == Status.Bulwarked)
            {
                showMessage(bulwarkTooltip, bulwarkVO);
            }
        }
    }
}
