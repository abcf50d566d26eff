/*
 * Keeps focus on a serialized input field by selecting it whenever this object is enabled and
 * again after Event_ClearInput empties its text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
    public class ClearInputFieldOnEvent : MonoBehaviour 
    {
        [SerializeField] InputField input;

        public void Event_ClearInput()
        {
            this.input.text = string.Empty;
            this.input.Select();
        }

        public void OnEnable()
        {
            this.input.Select();
        }
    }
}
