/*
 * Each frame, sets the button's interactable state and its tooltip string from the social
 * provider's current state; only Active makes the button interactable. The provider is found with
 * FindOrThrow in Start, and Update reads it without a null check.
 */
using System;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
    [RequireComponent(typeof(Selectable))]
    public class SocialPaneButtonController : MonoBehaviour
    {
        [SerializeField] private StringTooltipSource tooltip;

        /// <summary>
        /// Tooltip strings picked for each provider state and handed to the tooltip source
        /// unchanged.
        /// </summary>
        [SerializeField] private string normalTooltip = "socialbutton.label";
        [SerializeField] private string bulwarkedTooltip = "socialbutton.bullwarked";
        [SerializeField] private string initErrorTooltip = "socialbutton.tooltip.initError";
        [SerializeField] private string unknownErrorTooltip = "socialbutton.tooltip.unknownError";

        private ISocialProvider socialProvider;

        private void Start()
        {
            Finder.FindOrThrow(out socialProvider);
        }

        private void Update()
        {
            bool interactable;
            string tipContent;

            // For example, InitError gives a disabled button with initErrorTooltip, while Disabled
            // and the two unexpected states share unknownErrorTooltip.
            switch (socialProvider.CurrentState)
            {
                case SocialProviderState.Active:
                    interactable = true;
                    tipContent = normalTooltip;
                    break;
                case SocialProviderState.InitError:
                    interactable = false;
                    tipContent = initErrorTooltip;
                    break;
                case SocialProviderState.BulwarkClosed:
                    interactable = false;
                    tipContent = bulwarkedTooltip;
                    break;
                case SocialProviderState.Disabled:
                    interactable = false;
                    tipContent = unknownErrorTooltip;
                    break;
                // Because Update runs every frame, these states log an error on every frame they
                // last.
                case SocialProviderState.Uninitialized:
                case SocialProviderState.IntroLocked:
                    // if any of these are encountered, they indicate the wrong configuration
                    UnityEngine.Debug.LogError("This shouldn't even exist while we're in this state!");
                    interactable = false;
                    tipContent = unknownErrorTooltip;
                    break;
                default:
                    // Any state outside the handled cases throws, with the state's name as the
                    // message.
                    throw new ArgumentOutOfRangeException(socialProvider.CurrentState.ToString());
            }

            // The Selectable is fetched every frame, and RequireComponent ensures there is one.
            GetComponent<Selectable>().interactable = interactable;
            tooltip.TooltipString = tipContent;
        }
    }
}
