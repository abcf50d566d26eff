/*
 * Drives a login panel from a LoginFormData model: model changes copy username and password into
 * the input fields, and each update copies the fields back into the model and enables the login
 * button only while the model reports Valid and no submit has happened. Username entry is filtered
 * twice: each typed character goes through onValidateInput, and the whole text is cleaned through
 * onValueChanged, so pasted or assigned text is stripped too. Submit raises LoginSubmitted at most
 * once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.login
{
    public class LoginForm : Subscriber<LoginFormData>
    {
        [SerializeField]
        private InputField usernameInput;

        [SerializeField]
        private InputField passwordInput;

        [SerializeField]
        private Button loginButton;

        /// <summary>
        /// Characters rejected in usernames; the per-character check and the whole-string strip
        /// both read this list, so adding a character here affects both.
        /// </summary>
        private static List<char> disallowedUsernameCharacters = new List<char>
        {
            ' ', '\t', '\n', //whitespace

            //special characters
            '!', '@', '#', '$', '%', '^', '&', '*', '(', ')', '`', '~', '=', '[', '{', ']', '}', '|', '\\', ';', ',', '\'', '"', ',', '<', '>', '/', '?'
        };

        public event Action LoginSubmitted;

        /// <summary>
        /// Set by Submit and never cleared in this class, so later Submit calls do nothing and the
        /// button stays non-interactable.
        /// </summary>
        bool submitted = false;

        private void Awake()
        {
            // Stays disabled until the first update with a model finds it Valid.
            loginButton.interactable = false;
        }

        protected override void start()
        {
            usernameInput.onValidateInput += validateUsernameInput;
            usernameInput.onValueChanged.AddListener(onUsernameValueChanged);
        }

        protected override void modelChanged()
        {
            usernameInput.text = Model.Username ?? string.Empty;
            passwordInput.text = Model.Password ?? string.Empty;

            usernameInput.Select();
        }

        protected override void update()
        {
            base.update();
            if(model != null)
            {
                model.Username = usernameInput.text;
                model.Password = passwordInput.text;
                loginButton.interactable = !submitted && model.Valid;
            }
        }

        public void Submit()
        {
            if(!submitted && model != null)
            {
                submitted = true;

                if(LoginSubmitted != null)
                {
                    LoginSubmitted();
                }
            }
        }
        
        /// <summary>
        /// Returning '\0' from an InputField validator makes Unity drop the typed character; for
        /// example, typing '@' inserts nothing.
        /// </summary>
        char validateUsernameInput(string text, int charIndex, char addedChar)
        {
            if(isCharacterAllowedForUsername(addedChar))
                return addedChar;
            else
                return '\0';
        }

        private void onUsernameValueChanged(string newValue)
        {
            usernameInput.text = getUsernameMinusDisallowedCharacters(newValue);
        }

        bool isCharacterAllowedForUsername(char usernameChar)
        {
            return !disallowedUsernameCharacters.Contains(usernameChar);
        }

        string getUsernameMinusDisallowedCharacters(string username)
        {
            string validUsername = username;
            foreach(char disallowedChar in disallowedUsernameCharacters)
            {
                validUsername = validUsername.Replace(disallowedChar.ToString(), string.Empty);
            }

            return validUsername;
        }
    }
}
