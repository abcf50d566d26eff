/*
 * Relays a button click to the LinkToBeamController found on this object or one of its parents, so
 * that controller signs the legal documents.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.anonymous
{
    public class LegalDocsCreateAccountButton : MonoBehaviour
    {
        private LinkToBeamController linkController;

        private void Start()
        {
            // The lookup runs once; if nothing is found then, every later click only logs a
            // warning.
            linkController = GetComponentInParent<LinkToBeamController>();
        }

        public void Event_Clicked()
        {
            if (linkController != null)
            {
                linkController.Event_SignLegalDocs();
            }
            else
            {
                Debug.LogWarning("Legal docs create button unable to find Link Controller and sign legal docs.");
            }
        }
    }
}
