using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
    /// <summary>
    /// Any button using the ClearInputFieldButton script must set the
    /// input field in the ClearInputFieldButton script.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ClearInputFieldButton : MonoBehaviour
    {
        [SerializeField]
        private InputField input = null;
        private Button button;

        private void Awake()
        {
            button = GameObjectUtil.GetComponentOrThrow<Button>(gameObject);
            // Starts disabled so it cannot be clicked before the first Update checks the field.
            button.interactable = false;
            button.onClick.AddListener(handleClick);
        }

        /// <summary>
        /// Polled every frame so the button follows both typing and changes to the field's
        /// interactable state.
        /// </summary>
        private void Update()
        {
            button.interactable = input.IsInteractable() && !string.IsNullOrEmpty(input.text);
        }

        private void handleClick()
        {
            input.text = string.Empty;
        }
    }
}
