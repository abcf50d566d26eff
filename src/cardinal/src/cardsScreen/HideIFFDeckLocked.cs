/*
 * Shows the child object only while deck validation reports the deck as not locked, and keeps it
 * hidden from Awake until the first update; an unassigned child is ignored.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    public class HideIFFDeckLocked : VersionedSubscriber<DeckValidationData>
    {
        [SerializeField]
        private GameObject child;

        private void Awake()
        {
            if(child != null)
            {
                child.SetActive(false);
            }
        }

        protected override void dirtyUpdate()
        {
            if(child != null)
            {
                child.SetActive(!model.Locked);
            }
        }
    }
}
