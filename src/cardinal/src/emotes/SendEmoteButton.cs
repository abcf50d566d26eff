/*
 * Button that labels itself with its emote's localized name and, when clicked, sends that emote
 * through the nearest ancestor EmoteMenu.
 */
using solnerex.core;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.emotes
{
    public class SendEmoteButton : MonoBehaviour
    {
        [SerializeField] private Text label;
        [SerializeField] private Emotes emote;

        private EmoteMenu menu;

        private void Awake()
        {
            Button button = GetComponent<Button>();
            // Requires a Button on the same object; the menu itself is looked up later, in Start.
            button.onClick.AddListener(raiseEmote);
        }

        private void Start()
        {
            label.text = EnumUtil.LocalizeValue(emote);
            // Searched up the hierarchy once and cached for every later click.
            menu = transform.GetComponentOnAncestor<EmoteMenu>();
        }

        private void raiseEmote()
        {
            menu.SendEmote(emote);
        }
    }
}
