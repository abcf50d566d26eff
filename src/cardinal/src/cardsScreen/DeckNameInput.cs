using solnerex.core.archetypes;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using cardinal.src.cardsScreen.data;
using solnerex.core.ui.ugui.tooltips;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(InputField))]
    [RequireComponent(typeof(StringTooltipSource))]
    public class DeckNameInput : Subscriber<MutableDeckName>
    {
        [SerializeField]
        private string modifiableTooltip = "deckBuilder.popup.tooltip.rename";

        [SerializeField]
        private string unmodifiableTooltip = string.Empty;

        private InputField input;
        private StringTooltipSource tooltip;

        bool doAutoSelect = true;

        private void Awake()
        {
            tooltip = GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(gameObject);
            input = GameObjectUtil.GetComponentOrThrow<InputField>(gameObject);

            input.interactable = false;
            input.text = string.Empty;
            
            input.onValueChanged.AddListener(handle);
            input.onEndEdit.AddListener(handle);
            tooltip.TooltipString = string.Empty;
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            input.interactable = model.AllowRename;
            tooltip.TooltipString = model.AllowRename ? modifiableTooltip : unmodifiableTooltip;

        }

        protected override void update()
        {
            base.update();
            if(model != null)
            {
                if (EventSystem.current.currentSelectedGameObject != gameObject)
                {
                    input.text = model.StoredName != null ? model.StoredName : string.Empty;
                    if (doAutoSelect)
                    {
                        if (input.interactable)
                        {
							#if !UNITY_WEBGL
							if(!Application.isMobilePlatform)
								input.Select();
							#endif
							doAutoSelect = false;
                        }
                    }
                }
            }
        }

        private void handle(string value)
        {
            model.SetName(value, false);
            Debug.Log("Setting name to " + value);
        }
    }
}
