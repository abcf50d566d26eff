/*
 * Hosts dialog content under an anchor object and tracks a state cycle of CLOSED, Opening, Open,
 * Closing and back to CLOSED. Open and Close fire Animator triggers and move to the in-between
 * state. SignalOpenComplete and SignalCloseComplete finish each transition, and Dialog polls State
 * until they have.
 */
using System;
using UnityEngine;

namespace cardinal.src.dialogs
{
    [RequireComponent(typeof(Animator))]
    public class DialogFrame : MonoBehaviour
    {
        [SerializeField]
        private GameObject contentAnchor = null;

        /// <summary>
        /// These are the sound names returned by OpenSound and CloseSound when the dialog data
        /// supplies no override.
        /// </summary>
        [SerializeField]
        private string defaultOpenSound = "Modal_open";
        [SerializeField]
        private string defaultCloseSound = "Modal_close";

        public DialogState State { get; private set; }

        public string OpenSound { get { return defaultOpenSound; } }

        public string CloseSound { get { return defaultCloseSound; } }

        private Animator animator;

        private void Awake()
        {
            animator = GameObjectUtil.GetComponentOrThrow<Animator>(gameObject);
            State = DialogState.CLOSED;
            if (assertAnchor())
            {
                // The anchor starts hidden; only ShowContent makes it visible.
                contentAnchor.SetActive(false);
            }
        }

        public void AttachContent(GameObject content)
        {
            if (assertAnchor())
            {
                if (content == null)
                {
                    Debug.LogError("Content is null!", this);
                }
                else
                {
                    // Moving the content under the anchor makes it show and hide with ShowContent
                    // and HideContent.
                    GameObjectUtil.ParentToAndZero(content, contentAnchor.transform);
                }
            }
        }

        public void ShowContent()
        {
            if (assertAnchor())
            {
                contentAnchor.SetActive(true);
            }
        }

        public void HideContent()
        {
            if (assertAnchor())
            {
                contentAnchor.SetActive(false);
            }
        }

        public virtual void Open(DialogSize size)
        {
            if (State != DialogState.CLOSED)
            {
                // Opening a frame that is not CLOSED is a hard error, unlike the signal methods,
                // which only log.
                throw new InvalidOperationException("Dialog state invalid for Open(): " + State);
            }

            State = DialogState.Opening;
            // The trigger name joins "Open" with the size enum's name, so DialogSize.UNKNNOWN
            // fires "OpenUNKNNOWN"; the Animator needs one trigger per size.
            animator.SetTrigger("Open"+size);
        }

        public virtual void Close()
        {
            if (State != DialogState.Open)
            {
                throw new InvalidOperationException("Dialog state invalid for Close(): " + State);
            }

            State = DialogState.Closing;
            animator.SetTrigger("Close");
        }

        public void SignalCloseComplete()
        {
            if (State != DialogState.Closing)
            {
                // A signal in the wrong state is logged and ignored, leaving State unchanged.
                Debug.LogError("Dialog state invalid for SignalCloseComplete(): " + State, this);
            }
            else
            {
                State = DialogState.CLOSED;
            }
        }

        public void SignalOpenComplete()
        {
            if (State != DialogState.Opening)
            {
                Debug.LogError("Dialog state invalid for SignalOpenComplete(): " + State, this);
            }
            else
            {
                State = DialogState.Open;
            }
        }
        
        private bool assertAnchor()
        {
            // When the anchor is missing, this logs and returns false, and every method that uses
            // the anchor skips its work.
            bool valid = contentAnchor != null;
            if (!valid)
            {
                Debug.LogError("Content Anchor not set!", this);
            }

            return valid;
        }
    }
}
