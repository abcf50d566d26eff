/*
 * Invokes the configured event on the frame its key, Return by default, is released; disabling the
 * component stops this.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.social.ui
{
    public class KeyPressInterpreter : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent action;
        [SerializeField]
        private KeyCode actionKey = KeyCode.Return;

        private void Update()
        {
            if (Input.GetKeyUp(actionKey)) action.Invoke();
        }
    }
}
