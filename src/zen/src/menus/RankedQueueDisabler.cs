/*
 * Mirrors whether a named queue is in the play queue. While it is, this object shows and the
 * linked button is disabled; otherwise the object hides and the button is enabled.
 */
using cardinal.matchMaking;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.menus
{
    public class RankedQueueDisabler : MonoBehaviour
    {
        private PlayQueue queue;
        [SerializeField] private string queueName = "";
        [SerializeField] private Button activeButton = null;
        // Use this for initialization
        void Start ()
        {
            queue = Finder.FindOrThrow<PlayQueue>();
            queue.OnQueueUpdated.AddListener(QueueUpdated);
            // Called once here so the state is right before the first update event arrives.
            QueueUpdated();
        }

        private void QueueUpdated()
        {
            if (queue.ContainsQueue(queueName))
            {
                gameObject.SetActive(true);
                activeButton.interactable = false;
            }
            else
            {
                gameObject.SetActive(false);
                activeButton.interactable = true;
            }
        }
    }
}
