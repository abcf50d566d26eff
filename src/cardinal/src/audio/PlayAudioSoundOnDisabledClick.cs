/*
 * Plays a configured click sound at this object's transform when the required Selectable is
 * clicked while it is not interactable; clicks on an interactable control do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace cardinal.src.audio
{
    [RequireComponent(typeof(Selectable))]
    public class PlayAudioSoundOnDisabledClick : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private string clickSound = string.Empty;

        private Selectable selectable;

        private void Awake()
        {
            // The Selectable is cached in Awake so the click handler never has to look it up.
            GameObjectUtil.GetComponentOrThrow(this, out selectable);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!selectable.IsInteractable())
            {
                AudioUtil.Play(clickSound, transform);
            }
        }
    }
}
