// The engine's part of the start: the menus scene's objects, as the scene file would set them.
using System.Linq;
using cardinal;
using UnityEngine;
using zen.src.menus;

public static partial class Program
{
    /// <summary>
    /// The Menus scene: the game-select menu, the title, the tutorial prompts, the solo and
    /// pass-and-play menus, the login form, the games to continue, the rankings and leaderboards,
    /// the rules, the options, the friends list and friend game, the ranked queues, the logout,
    /// disconnection and error dialogs, the challenges, the dialogs these menus open, each a dialog
    /// with its animator, and the click shield, as the scene file would set them.
    /// </summary>
    private static void createMenus()
    {
        var menus = new GameObject("Menus");
        dialog(menus, typeof(GameInit).Assembly.GetType("zen.src.menus.GameSelectMenu"));
        dialog(menus, typeof(PromptForExpansionTutorial));
        var solo = dialog(menus, typeof(GameInit).Assembly.GetType("zen.src.menus.SoloGameOpponentSelectMenu"));
        setField(solo, "difficultyToggles", new[] { part<UnityEngine.UI.Toggle>(solo), part<UnityEngine.UI.Toggle>(solo), part<UnityEngine.UI.Toggle>(solo) });
        setField(solo, "expansionToggle", part<UnityEngine.UI.Toggle>(solo));
        dialog(menus, typeof(PromptForTutorialMenu));
        dialog(menus, typeof(OnlineGameSelect));
        var names = dialog(menus, typeof(PassAndPlayNameDialog));
        setField(names, "names", new[] { part<UnityEngine.UI.InputField>(names), part<UnityEngine.UI.InputField>(names), part<UnityEngine.UI.InputField>(names), part<UnityEngine.UI.InputField>(names) });
        setField(names, "toggles", new[] { part<UnityEngine.UI.Toggle>(names), part<UnityEngine.UI.Toggle>(names), part<UnityEngine.UI.Toggle>(names), part<UnityEngine.UI.Toggle>(names) });
        setField(names, "expansionToggle", part<UnityEngine.UI.Toggle>(names));
        // The login form, which the game-select menu goes through before the games to continue.
        var login = dialog(menus, typeof(LoginForm));
        foreach (var field in new[] { "emailInput", "usernameInput", "passwordInput", "retypePasswordInput" })
            setField(login, field, part<UnityEngine.UI.InputField>(login));
        foreach (var field in new[] { "invalidEmailIcon", "invalidPasswordIcon", "mismatchedPasswordIcon" })
            setField(login, field, part<RectTransform>(login).gameObject);
        foreach (var field in new[] { "loginButton", "registerButton", "forgotPasswordButton" })
            setField(login, field, part<UnityEngine.UI.Button>(login));
        setField(login, "errorField", part<UnityEngine.UI.Text>(login));
        // What the login form opens: the password reset, and the upgrade a too old client is told of.
        var reset = dialog(menus, typeof(zen.src.menus.friendList.ResetPasswordDialog));
        setField(reset, "email", part<UnityEngine.UI.InputField>(reset));
        setField(reset, "resetPassword", part<UnityEngine.UI.Button>(reset));
        dialog(menus, typeof(UpgradeDialog));
        // The menus' row prefabs sit under an inactive holder, so only their copies wake.
        var prefabs = part<RectTransform>(menus.transform);
        prefabs.gameObject.SetActive(false);
        // The games to continue: the list their entries go into, made from the entry prefab, a
        // row with its animator, when it was last played, a name a player and the game's icons.
        var gameRow = part<ContinueGameMenuItem>(prefabs);
        setField(gameRow, "animator", part<Animator>(gameRow));
        setField(gameRow, "timeSinceLastPlay", part<UnityEngine.UI.Text>(gameRow));
        setField(gameRow, "nameLabels", Enumerable.Range(0, 4).Select(seat => part<UnityEngine.UI.Text>(gameRow)).ToArray());
        setField(gameRow, "rankedIcon", part<RectTransform>(gameRow).gameObject);
        setField(gameRow, "friendIcon", part<RectTransform>(gameRow).gameObject);
        var games = dialog(menus, typeof(ContinueGameMenu));
        setField(games, "gameEntryList", part<RectTransform>(games));
        setField(games, "gameEntryPrefab", gameRow);
        setField(games, "scrollRect", part<UnityEngine.UI.ScrollRect>(games));
        setField(games, "noActiveGames", part<RectTransform>(games).gameObject);
        // The rankings, and the leaderboards they go to after the login, one prefab row a rank.
        dialog(menus, typeof(zen.src.match.monobehaviours.renderers.dialogs.RankingsMenu));
        var boardRow = part<zen.src.leaderboards.LeaderboardEntry>(prefabs);
        foreach (var field in new[] { "Rank", "Name", "Elo" })
            setField(boardRow, field, part<UnityEngine.UI.Text>(boardRow));
        var board = dialog(menus, typeof(zen.src.match.monobehaviours.renderers.dialogs.LeaderboardDialogRenderer));
        setField(board, "prefab", boardRow);
        setField(board, "friendsList", part<RectTransform>(board).gameObject);
        setField(board, "rankingsList", part<RectTransform>(board).gameObject);
        setField(board, "rankingsScrollRect", part<UnityEngine.UI.ScrollRect>(board));
        // The rules: the choice of the standard and the expansion rules, each a button and its
        // pages (two spreads), and the viewer that shows them a spread of two pages at a time.
        var rules = dialog(menus, typeof(zen.menus.RulesChoiceDialog));
        setField(rules, "rulesCollections", new[] { false, true }.Select(expansion => new zen.menus.RulesChoiceDialog.RulesCollection
        {
            Pages = Enumerable.Range(0, 4).Select(page => Resources.Load<Texture2D>("RulesPage" + page)).ToArray(),
            IsExpansion = expansion,
            Button = part<UnityEngine.UI.Button>(rules)
        }).ToArray());
        var pages = dialog(menus, typeof(RulesDialog));
        setField(pages, "pages", new System.Collections.Generic.List<Renderer> { part<MeshRenderer>(pages), part<MeshRenderer>(pages) });
        setField(pages, "BackButton", part<UnityEngine.UI.Button>(pages));
        setField(pages, "NextButton", part<UnityEngine.UI.Button>(pages));
        // The options menus, online and offline, that the nav bar opens.
        var options = dialog(menus, typeof(zen.src.match.monobehaviours.renderers.dialogs.OptionsMenuRenderer));
        setField(options, "username", part<UnityEngine.UI.Text>(options));
        dialog(menus, typeof(GameInit).Assembly.GetType("zen.src.match.monobehaviours.renderers.dialogs.OfflineOptionsMenu"));
        // What the options menus open: the password change, the feedback, the sound options, the
        // controller map and the tray choice, one tray a level.
        var password = dialog(menus, typeof(ChangePasswordDialog));
        foreach (var field in new[] { "oldPassword", "password1", "password2" })
            setField(password, field, part<UnityEngine.UI.InputField>(password));
        setField(password, "invalidIcon", part<RectTransform>(password).gameObject);
        setField(password, "button", part<UnityEngine.UI.Button>(password));
        var feedback = dialog(menus, typeof(zen.src.match.monobehaviours.renderers.dialogs.FeedBackDialog));
        setField(feedback, "input", part<UnityEngine.UI.InputField>(feedback));
        var sound = dialog(menus, typeof(GameInit).Assembly.GetType("zen.src.match.monobehaviours.renderers.dialogs.SoundOptionsRenderer"));
        setField(sound, "MusicMuted", part<UnityEngine.UI.Toggle>(sound));
        setField(sound, "SoundsMuted", part<UnityEngine.UI.Toggle>(sound));
        dialog(menus, typeof(ControllerMapShieldDialog));
        var trays = dialog(menus, typeof(zen.match.monobehaviours.renderers.dialogs.TraySelectionDialog));
        setField(trays, "trayList", Enumerable.Range(0, 11).Select(tray =>
        {
            var button = part<UnityEngine.UI.Button>(trays);
            button.gameObject.AddComponent<Animator>();
            return button;
        }).ToArray());
        // The friends list, and the friend game whose seats each scroll through the friends, the
        // rows made from their prefabs.
        var friendRow = part<zen.src.menus.friendList.FriendListMenuItem>(prefabs);
        setField(friendRow, "animator", part<Animator>(friendRow));
        setField(friendRow, "nameLabel", part<UnityEngine.UI.Text>(friendRow));
        var seatRow = part<zen.src.menus.friendList.FriendGameMenuItem>(prefabs);
        setField(seatRow, "highlight", part<RectTransform>(seatRow).gameObject);
        setField(seatRow, "nameLabel", part<UnityEngine.UI.Text>(seatRow));
        var friends = dialog(menus, typeof(zen.src.menus.friendList.FriendListMenu));
        setField(friends, "friendsList", part<RectTransform>(friends));
        setField(friends, "friendPrefab", friendRow);
        var friendGame = dialog(menus, typeof(zen.src.menus.friendList.FriendGameMenu));
        setField(friendGame, "friendSlots", Enumerable.Range(0, 3).Select(seat =>
        {
            var slot = part<UnityEngine.UI.ScrollRect>(friendGame);
            slot.content = part<RectTransform>(slot);
            return slot;
        }).ToArray());
        setField(friendGame, "friendPrefab", seatRow);
        setField(friendGame, "blankLinePrefab", part<RectTransform>(prefabs));
        setField(friendGame, "challengeButton", part<UnityEngine.UI.Button>(friendGame));
        setField(friendGame, "difficultyToggles", new[] { part<UnityEngine.UI.Toggle>(friendGame), part<UnityEngine.UI.Toggle>(friendGame), part<UnityEngine.UI.Toggle>(friendGame) });
        setField(friendGame, "expansionToggle", part<UnityEngine.UI.Toggle>(friendGame));
        // What the friends menus open: adding a friend, the invitation sent, removing a friend.
        var addFriend = dialog(menus, typeof(zen.src.menus.friendList.AddFriendDialog));
        setField(addFriend, "emailOrScreenname", part<UnityEngine.UI.InputField>(addFriend));
        setField(addFriend, "addFriend", part<UnityEngine.UI.Button>(addFriend));
        dialog(menus, typeof(InvitationSentDialog));
        dialog(menus, typeof(zen.src.menus.friendList.RemoveFriendConfirmation));
        // The ranked queues and the popup a failed join goes to, the logout's confirmation, the
        // alert a lost connection shows, and the error dialog the menus push.
        var ranked = (RankedGameSelect)dialog(menus, typeof(RankedGameSelect));
        ranked.expansionToggle = part<UnityEngine.UI.Toggle>(ranked);
        var queue = dialog(menus, typeof(QueuePopup));
        setField(queue, "title", part<UnityEngine.UI.Text>(queue));
        dialog(menus, typeof(LogOutConfirmation));
        var disconnected = dialog(menus, typeof(DisconnectedMenuAlert));
        setField(disconnected, "reason", part<UnityEngine.UI.Text>(disconnected));
        var error = dialog(menus, typeof(ErrorDialog));
        setField(error, "message", part<UnityEngine.UI.Text>(error));
        // The challenges, which the nav bar and the rankings open.
        challengeDialog(menus);
        // The nav bar, whose buttons open the login, the rules, the rankings, the friends, the
        // options and the logout.
        var nav = new GameObject("GlobalNav").AddComponent<GlobalNav>();
        nav.transform.SetParent(menus.transform);
        setField(nav, "logoutButton", part<RectTransform>(nav).gameObject);
        setField(nav, "loginButton", part<RectTransform>(nav).gameObject);
        setField(nav, "username", part<UnityEngine.UI.Text>(nav));
        var shield = new GameObject("ClickShield").AddComponent<ClickShield>();
        shield.transform.SetParent(menus.transform);
        setField(shield, "shield", shield.gameObject.AddComponent<CanvasGroup>());
        var title = new GameObject("Title").AddComponent<TitleHider>();
        title.transform.SetParent(menus.transform);
        setField(title, "animator", title.gameObject.AddComponent<Animator>());
    }

    /// <summary>
    /// The challenges dialog of the Menus scene and the match scene: the level bar, a row for the
    /// one active challenge, the congratulations and the done buttons.
    /// </summary>
    private static void challengeDialog(GameObject scene)
    {
        var challenges = dialog(scene, typeof(zen.src.match.monobehaviours.GameChallengeDialogRenderer));
        var bar = part<zen.src.match.monobehaviours.LevelUpBarRenderer>(challenges);
        setField(bar, "text", part<UnityEngine.UI.Text>(bar));
        setField(bar, "XpBar", part<Animator>(bar));
        setField(challenges, "levelUpBar", bar);
        setField(challenges, "ChallengeRenderers", Enumerable.Range(0, 1).Select(challenge =>
        {
            var row = part<zen.src.match.monobehaviours.ChallengeRenderer>(challenges);
            foreach (var field in new[] { "nameRenderer", "progressRenderer" })
                setField(row, field, part<UnityEngine.UI.Text>(row));
            foreach (var field in new[] { "iconRenderer", "expansionBacker" })
                setField(row, field, part<UnityEngine.UI.Image>(row));
            setField(row, "animator", part<Animator>(row));
            return row;
        }).ToList());
        setField(challenges, "congratulations", part<RectTransform>(challenges).gameObject);
        setField(challenges, "doneButtons", part<RectTransform>(challenges).gameObject);
    }
}
