/*
 * Keeps the global navigation bar in step with saved preferences on every frame and sends its
 * button clicks to dialogs. Update polls Prefs.RememberAutoLogin to choose between the login and
 * logout buttons, and Prefs.RememberedScreenname to fill the name label. The navigation methods
 * all act on DialogRenderer.Top. Several of them skip the jump when the top dialog already has
 * exactly the target type. Entries that need a login pass through LoginForm and then continue to
 * their real destination.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.settings.playerPrefs;
using UnityEngine.UI;
using zen.menus;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.menus.friendList;
using zen.src.preferences;
using UnityEngine;

namespace zen.src.menus
{
    public class GlobalNav : MonoBehaviour
    {
        /// <summary>
        /// The serialized references must be assigned in the Inspector, because Update dereferences
        /// all three on every frame.
        /// </summary>
        [SerializeField]
        GameObject logoutButton = null;
        [SerializeField]
        GameObject loginButton = null;
        [SerializeField]
        Text username = null;
        SessionProvider session;

        void Start()
        {
            // The session is looked up once when the component starts, not on each frame.
            session = Finder.FindOrThrow<SessionProvider>();
        }

        void Update()
        {
            // Both buttons read the same preference with opposite values, so exactly one of them
            // is active at any time.
            logoutButton.SetActive(Prefs.RememberAutoLogin.Get());
            loginButton.SetActive(!Prefs.RememberAutoLogin.Get());

            // Display currently logged in screenname
            if (!string.IsNullOrEmpty(Prefs.RememberedScreenname.Get()))
            {
                string screenname = Prefs.RememberedScreenname.Get();
                var id = Prefs.RememberedScreennameID.Get();
                username.text = screenname;
            }
            else
            {
                username.text = "";
            }
        }

        public void Login()
        {
            // This compares the exact runtime type, so a subclass of LoginForm on top would not
            // count as a match. After a login the flow carries on to GameSelectMenu.
            if (DialogRenderer.Top.GetType() != typeof(LoginForm))
            {
                DialogRenderer.Top.Goto<LoginForm>().ThenContinueTo<GameSelectMenu>();
            }
        }

        public void OpenFriendsList()
        {
            // Unlike Login, there is no top-of-stack check here, so the login form opens again
            // even if it is already showing.
            DialogRenderer.Top.Goto<LoginForm>().ThenContinueTo<FriendListMenu>();
        }

        public void OpenRules()
        {
            DialogRenderer.Top.Goto<RulesChoiceDialog>();
        }

        public void OpenChallenges()
        {
            CommandUtil.Execute(new ShowAndUpdateChallengeDialog(false));
        }

        public void OpenRankingsMenu()
        {
            if (DialogRenderer.Top.GetType() != typeof(RankingsMenu))
            {
                DialogRenderer.Top.Goto<RankingsMenu>();
            }
        }

        public void OptionsMenu()
        {
            if (DialogRenderer.Top.GetType() != typeof(OptionsMenuRenderer))
            {
                DialogRenderer.Top.Goto<OptionsMenuRenderer>();
            }
        }

        public void OfflineOptionsMenu()
        {
            if (DialogRenderer.Top.GetType() != typeof(OfflineOptionsMenu))
            {
                DialogRenderer.Top.Goto<OfflineOptionsMenu>();
            }
        }

        public void LogOut()
        {
            // The user confirms the logout first, and only then does the flow return to
            // GameSelectMenu.
            DialogRenderer.Top.Goto<LogOutConfirmation>().ThenContinueTo<GameSelectMenu>();
        }
    }
}
