/*
 * Hosts the legal docs panel in a dialog and closes the dialog with a positive result once the
 * panel's agree button is clicked.
 */
using cardinal.src.dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.legaldocs
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(CloseWithReturn))]
    class LegalDocController : MonoBehaviour
    {
        [SerializeField]
        GameObject docsPanelPrefab = null;
        [SerializeField]
        GameObject docsRoot = null;

        Button agreeButton;

        void Start()
        {
            var docsPanel = GameObjectUtil.Instantiate(docsPanelPrefab, docsRoot.transform);
            agreeButton = docsPanel.GetComponentInChildren<DocAgreeButton>().Button;            
            agreeButton.onClick.AddListener(Event_AgreeClicked);
        }

        public void Event_AgreeClicked()
        {
            agreeButton.onClick.RemoveListener(Event_AgreeClicked);
            var animator = GetComponent<Animator>();
            animator.SetTrigger("Submit");
            // Evaluates the animator immediately so the Submit trigger takes effect in this frame,
            // before the dialog closes.
            animator.Update(0);
            GetComponent<CloseWithReturn>().Close((int) DialogReturnType.POSITIVE);
        }

        void OnDestroy()
        {
            // Also removes the listener when the dialog goes away without an agree click; removing
            // a listener that is already gone does nothing.
            agreeButton.onClick.RemoveListener(Event_AgreeClicked);
        }
    }
}
