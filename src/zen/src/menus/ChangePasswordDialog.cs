/*
 * Collects the current password and a new one typed twice, and keeps the submit button disabled
 * until the two new entries match and the current entry equals the remembered password. Each
 * change in any of the three fields reruns that check. A click first tests the new password
 * against the pattern and only then sends the change request behind a spinner. On success the
 * remembered password is replaced and the user is sent on to the game select menu; on failure an
 * error dialog is pushed with the returned message.
 */
using System.Text.RegularExpressions;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus.commands;
using zen.src.preferences;

namespace zen.src.menus
{
    public class ChangePasswordDialog : DialogRenderer
    {
        private const string CHANGE_PASSWORD_URL = "/account/v1/{0}/changePassword";

        /// <summary>
        /// Matches only word characters (letters, digits, underscore), six or more, with nothing
        /// else allowed; "abc123" passes, "abc12" and "abc 123" fail.
        /// </summary>
        string passwordPattern = @"^\w{6,}$";
        string passwordPolicy = "Your password must be at least 6 characters and contain both letters and numbers.";
        [SerializeField] InputField oldPassword = null;
        [SerializeField] InputField password1 = null;
        [SerializeField] InputField password2 = null;
        [SerializeField] GameObject invalidIcon = null;
        [SerializeField] Button button = null;

        void Start()
        {
            oldPassword.onValueChanged.AddListener(UpdateButtonActive);
            password1.onValueChanged.AddListener(UpdateButtonActive);
            password2.onValueChanged.AddListener(UpdateButtonActive);
            button.onClick.AddListener(ChangePassword);
        }

        /// <summary>
        /// Compares with the password stored in preferences, so the button stays disabled unless
        /// the typed text equals that stored value exactly.
        /// </summary>
        bool validOldPassword => oldPassword.text == Prefs.RememberedPassword.Get().Get();

        /// <summary>
        /// The argument is ignored and the fields are read directly, which lets one handler serve
        /// all three inputs.
        /// </summary>
        void UpdateButtonActive(string pw)
        {
            var buttonActive = (password1.text == password2.text);
            // The mismatch icon appears only when both new fields are non-empty and differ, so a
            // half-typed pair shows no warning.
            invalidIcon.SetActive(!buttonActive && !string.IsNullOrEmpty(password1.text) && !string.IsNullOrEmpty(password2.text));
            button.interactable = buttonActive && validOldPassword;
        }

        void Destroy()
        {
            password1.onValueChanged.RemoveListener(UpdateButtonActive);
            password2.onValueChanged.RemoveListener(UpdateButtonActive);
            button.onClick.RemoveListener(ChangePassword);
        }

        public override void Hide()
        {
            base.Hide();
            oldPassword.text = "";
            password1.text = "";
            password2.text = "";
        }

        public void ChangePassword()
        {
            // Checked on click rather than while typing, so a matching pair that is too short
            // still enables the button and is refused here with the policy text.
            if (!Regex.IsMatch(password1.text, passwordPattern))
            {
                Push<ErrorDialog>().WithMessage(string.Format("Error changing your password: {0}", passwordPolicy));
                return;
            }
            var changePassword = new ChangePasswordCommand(oldPassword.text, password1.text);

            // The callback runs after the command finishes and reads success and errorMessage from
            // the command instance captured above.
            CommandUtil.Execute(changePassword.WithSpinner().Then(() => {
                if (changePassword.success)
                {
                    // Stored before navigating, so later checks of validOldPassword compare
                    // against the new value.
                    Prefs.RememberedPassword.Set(password1.text);
                    Goto<ErrorDialog>().WithMessage("Successfully Changed Your Password")
                            .ThenContinueTo<GameSelectMenu>();
                }
                else
                {
                    Push<ErrorDialog>().WithMessage(string.Format("Error changing your password: {0}", (changePassword.errorMessage)));
                }
            }));
        }


    }
}
