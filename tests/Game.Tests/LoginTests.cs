using System.Linq;
using cardinal.src.account.creation;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LoginTests
    {
        private readonly ACUsername username = new ACUsername();
        private readonly ACPassword password;
        private readonly ACEmail email = new ACEmail();
        private readonly ACConfirmPassword confirmPassword;
        private readonly FormValidationGroup group;

        public LoginTests()
        {
            PlayerLoop.Reset();
            new GameObject("Managers").AddComponent<CommandExecutor>();
            password = new ACPassword(username);
            confirmPassword = new ACConfirmPassword(password);
            // The registration form's validated fields, grouped as the guest-linking form groups them.
            group = new FormValidationGroup("AccountCreation", username, email, password,
                new ACConfirmEmail(email), confirmPassword, new ACSecurityAnswer(), new ACCoppaCompliant());
            new DataComposition(group);
        }

        private bool valid(IValidatedData field)
        {
            PlayerLoop.RunUntil(() => !(field is ValidatedString) || ((ValidatedString)field).State != ValidatedString.States.Validating, 10);
            return field.Valid;
        }

        private void fill(string name, string pass, string confirm, string mail, string answer, bool coppa)
        {
            username.SetValue(name);
            password.SetValue(pass);
            confirmPassword.SetValue(confirm);
            email.SetValue(mail);
            group.validatedComponents.OfType<ACConfirmEmail>().Single().SetValue(mail);
            group.validatedComponents.OfType<ACSecurityAnswer>().Single().SetValue(answer);
            group.validatedComponents.OfType<ACCoppaCompliant>().Single().SetValue(coppa);
        }

        [Fact]
        public void RegisterFormAcceptsAFullAccountAndRefusesEmptyOrMalformedFields()
        {
            fill("Rook_42", "Secret-99", "Secret-99", "rook@example.org", "blue door", true);
            Assert.All(group.validatedComponents, field => Assert.True(valid(field), field.GetType().Name));

            fill("", "", "x", "", "abc", false);
            Assert.All(group.validatedComponents, field => Assert.False(valid(field), field.GetType().Name));
            Assert.Equal(ACEmail.InvalidReasons.EMPTY, email.InvalidReason);
        }

        [Theory]
        [InlineData("ab")]        // too short
        [InlineData("a..b")]      // a symbol twice in a row
        [InlineData("ro,ok")]     // commas are refused
        public void UsernameRulesRefuse(string name)
        {
            username.SetValue(name);
            Assert.False(valid(username));
        }

        [Theory]
        [InlineData("secret-99")]     // no upper case letter
        [InlineData("Secret-")]       // too short
        [InlineData("MyRook_42pass")] // holds the username
        public void PasswordRulesRefuse(string pass)
        {
            username.SetValue("rook_42");
            password.SetValue(pass);
            Assert.False(valid(password));
        }

        [Fact]
        public void MalformedEmailGivesItsReasonAndConfirmationMustMatch()
        {
            email.SetValue("rook@example");
            Assert.False(valid(email));
            Assert.Equal(ACEmail.InvalidReasons.MALFORMED, email.InvalidReason);

            username.SetValue("Rook_42");
            password.SetValue("Secret-99");
            confirmPassword.SetValue("Secret-98");
            Assert.False(valid(confirmPassword));
        }
    }
}
