/*
 * Takes an email address, enables the reset button only while it looks valid, and on press fires a
 * recovery request and shows a notice without waiting for the outcome.
 */
using System.Text.RegularExpressions;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus.commands;

namespace zen.src.menus.friendList
{
    public class ResetPasswordDialog : DialogRenderer, IInterstitial
    {
        [SerializeField] InputField email = null;
        [SerializeField] Button resetPassword = null;

        public override void Hide()
        {
            email.text = "";
            base.Hide();
        }

        public void SetEmail(string emailString)
        {
            email.text = emailString;
        }

        bool validEmail => Regex.IsMatch(email.text, ".+@.+\\..+");

        void Update()
        {
            if (validEmail != resetPassword.interactable)
            {
                resetPassword.interactable = validEmail;
            }
        }

        public void ResetPassword()
        {
            CommandUtil.Execute(new ResetPasswordCommand(email.text));
            Goto<ErrorDialog>().WithMessage("Check your email for further instructions.");
        }
    }

}
