/*
 * Shows or hides this object according to the registration reward data. Each instance has one
 * ThankYouType set in the inspector, and on every model change only an instance whose type matches
 * the current case stays active.
 */
using UnityEngine;

using cardinal.preferences;

namespace cardinal.src.login.anonymous.commands
{
    public class RegistrationThanksRenderer : Subscriber<RegistrationRewardData>
    {
        [SerializeField]
        private ThankYouType thankYouType;

        private enum ThankYouType
        {
            ComeBackLater,
            RegisteredNow,
            RegisteredEarlier,
            ExistedBeforeRegistration
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // Example: a reward for a new account while ShowPackTutorial is true activates only
            // RegisteredEarlier instances. A null reward activates only ComeBackLater instances.
            if (model.reward == null)
            {
                gameObject.SetActive(thankYouType == ThankYouType.ComeBackLater);
            }
            else if (model.reward.newAccount)
            {
                if (!Prefs.ShowPackTutorial)
                {
                    gameObject.SetActive(thankYouType == ThankYouType.RegisteredNow);
                }
                else
                {
                    gameObject.SetActive(thankYouType == ThankYouType.RegisteredEarlier);
                }
            }
            else
            {
                gameObject.SetActive(thankYouType == ThankYouType.ExistedBeforeRegistration);
            }
        }
    }
}
