/*
 * Holds login credentials and a submitted flag, and refuses to submit unless both username and
 * password are non-empty.
 */
using System;

namespace cardinal.src.login
{
    public class LoginFormModel : VersionedModel
    {
        public bool Submitted { get; private set; }
        public bool Valid { get { return !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password); } }

        public string Username = null;
        public string Password = null;

        public LoginFormModel()
        {
            Username = null;
            Password = null;
            Submitted = false;
        }

        public void Unsubmit()
        {
            Submitted = false;
        }

        /// <summary>
        /// An invalid form throws InvalidOperationException instead of being ignored; for example,
        /// an empty Password fails.
        /// </summary>
        public void Submit()
        {
            if(Valid)
            {
                Submitted = true;
            }
            else
            {
                throw new InvalidOperationException("Form contents are not valid.");
            }
        }
    }
}
