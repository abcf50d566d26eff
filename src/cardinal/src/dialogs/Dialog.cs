/*
 * Wraps serialized content in an instantiated DialogFrame and runs opening and closing as
 * coroutines that wait on the frame's animation state. Open stores the data on the
 * SubscriptionProvider so child subscribers can render it, and reads button settings from the same
 * data. Button clicks and close requests bubbling up from children are caught and turned into a
 * close that carries the clicked button's index, or -1 when no button was used. When closing
 * finishes, that index is written into any DialogReturnData in the data before State becomes
 * CLOSED.
 */
using System;
using System.Collections;
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.audio;
using solnerex.core.events;

namespace cardinal.src.dialogs
{
    [RequireComponent(typeof(SubscriptionProvider))]
    public class Dialog : MonoBehaviour, IDialog
    {
        [SerializeField]
        DialogFrame framePrefab = null;

        [SerializeField]
        DialogSize size = DialogSize.UNKNNOWN;
        
        [SerializeField]
        GameObject content = null;

        [SerializeField]
        bool closeOnEscape = false;

        public DialogState State { get; private set; }

        public bool CloseOnEscape { get { return closeOnEscape; } }

        SubscriptionProvider provider;
        DialogFrame frame;

        DialogButtonsData buttonsData;

        private void Awake()
        {
            provider = GameObjectUtil.GetComponentForced<SubscriptionProvider>(gameObject);
            transform.AddListener<DialogButtonRender.Clicked>(handleClick);
            transform.AddListener<CloseDialogRequest>(handleCloseRequest);
            // Content stays hidden until open() activates it, one frame after the frame animation
            // starts.
            content.SetActive(false);
        }

        private void initFrame()
        {
            // The frame is created lazily and only once; both the open and close paths call this,
            // so the frame exists whichever comes first.
            if (frame == null)
            {
                frame = GameObjectUtil.Instantiate(framePrefab, transform);
                frame.AttachContent(content);
            }
        }

        public void Open(IDataComposition data)
        {
            if (data == null)
            {
                throw new ArgumentNullException();
            }

            // ModalClicked checks this for null before reading AllowModalCancel.
            buttonsData = data.TryGetOne<DialogButtonsData>();

            initFrame();
            StartCoroutine(open(data));
        }

        private IEnumerator open(IDataComposition data)
        {
            // Opening only proceeds from CLOSED; calling Open while opening or open only reassigns
            // buttonsData.
            if (State == DialogState.CLOSED)
            {
                provider.Data = data.Composition;
                State = DialogState.Opening;
                frame.Open(size);
                playOpenSound();
                
                yield return null;

                content.gameObject.SetActive(true);

                // The frame reaches Open through SignalOpenComplete, and only then does this
                // dialog report Open.
                while (frame.State != DialogState.Open)
                {
                    yield return null;
                }

                State = DialogState.Open;
            }
        }

        private void playOpenSound()
        {
            string opener;
            DialogOpenSoundData customSound;
            // A DialogOpenSoundData in the data overrides the frame's default open sound;
            // playCloseSound below does the same with DialogCloseSoundData.
            if (provider.Data.TryGetOne(out customSound))
            {
                opener = customSound.Sound;
            }
            else
            {
                opener = frame.OpenSound;
            }

            AudioUtil.Play(opener, null);
        }

        private void playCloseSound()
        {
            string closer;
            DialogCloseSoundData customSound;
            if (provider.Data.TryGetOne(out customSound))
            {
                closer = customSound.Sound;
            }
            else
            {
                closer = frame.CloseSound;
            }

            AudioUtil.Play(closer, null);
        }

        public void Close()
        {
            closeWithReturn(-1);
        }

        public void ModalClicked()
        {
            if (buttonsData != null && buttonsData.AllowModalCancel)
            {
                Close();
            }
        }

        private void handleClick(DialogButtonRender.Clicked evt)
        {
            // Stopping here means the nearest dialog handles the click and no outer dialog also
            // closes.
            evt.StopBubbling();
            closeWithReturn(evt.Button.Index);
        }

        private void handleCloseRequest(CloseDialogRequest evt)
        {
            evt.StopBubbling();
            closeWithReturn(-1);
        }

        private void closeWithReturn(int index)
        {
            initFrame();
            StartCoroutine(close(index));
        }

        private IEnumerator close(int index)
        {
            // A close requested mid-open waits for the open to finish rather than being dropped.
            if (State == DialogState.Opening)
            {
                while (State == DialogState.Opening)
                {
                    yield return null;
                }
            }

            if(State == DialogState.Open)
            {
                State = DialogState.Closing;
                frame.Close();
                playCloseSound();
            }
            else
            {
                // A dialog already Closing or CLOSED ignores further close requests, so repeated
                // clicks produce a single close.
                Debug.Log("NOCLOSE: "+State);
                yield break;
            }

            while (frame.State != DialogState.CLOSED)
            {
                yield return null;
            }

            //provide the button that was closed so the client can appropriately route the response
            DialogReturnData returnData;
            if(provider.Data.TryGetOne(out returnData))
            {
                returnData.ClickedButtonIndex = index;
            }            
            // Set last, so anything polling State sees CLOSED only after the return index is in
            // place.
            State = DialogState.CLOSED;
        }
    }
}
