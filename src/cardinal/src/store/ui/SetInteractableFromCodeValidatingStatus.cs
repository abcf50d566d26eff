/*
 * Enables a selectable only when the redemption data is Ready or Failure and, if an input field is
 * assigned, its text is non-empty. It stays disabled during Validating and Success. The check runs
 * in dirtyUpdate.
 */
namespace cardinal.src.store.ui
{
    using store.data;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Selectable))]
    public class SetInteractableFromCodeValidatingStatus : VersionedSubscriber<CodeRedemptionData>
    {
        [SerializeField]
        private InputField codeInputField;

        protected override void dirtyUpdate()
        {
            bool isEditable;

            switch (this.model.State)
            {
                case CodeRedemptionData.States.Ready:
                case CodeRedemptionData.States.Failure:
                    isEditable = true;
                    break;
                default:
                    isEditable = false;
                    break;
            }

            if (codeInputField != null)
            {
                // With no field assigned only the state counts; in the Failure state with an empty
                // field the result is false.
                isEditable = isEditable && (codeInputField.text != string.Empty);
            }

            this.GetComponent<Selectable>().interactable = isEditable;
        }
    }
}
