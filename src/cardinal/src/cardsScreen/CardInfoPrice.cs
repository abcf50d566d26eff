/*
 * Shows a price label and tooltip for a dialog button whose model is a FaustianButton, polling
 * each frame and redrawing only when that model's Version changes.
 */
using System;
using cardinal.src.cardsScreen.data;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent( typeof( DialogButtonRender ), typeof( StringTooltipSource ) )]
    public class CardInfoPrice : MonoBehaviour
    {
        [SerializeField]
        protected Color cantAffordColor = Color.red;

        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private Text label = null;

        private StringTooltipSource tooltip;
        private DialogButtonRender button;
        private FaustianButton model;
        private ulong cachedVersion;

        private void Awake()
        {
            button = GameObjectUtil.GetComponentOrThrow< DialogButtonRender >( gameObject );
            tooltip = GameObjectUtil.GetComponentOrThrow< StringTooltipSource >( gameObject );
            // Hidden and empty until a FaustianButton model arrives.
            root.SetActive( false );
            label.text = string.Empty;
            tooltip.TooltipString = null;
        }

        private void Update()
        {
            var faustian = button.Model as FaustianButton;
            // Switching to a new non-null model resets cachedVersion so the next check redraws; a
            // null or non-Faustian model leaves the previous one displayed.
            if( model != faustian && faustian != null )
            {
                model = faustian;
                cachedVersion = 0;
            }

            if( model != null && cachedVersion != model.Version )
            {
                cachedVersion = model.Version;
                dirtyUpdate();
            }
        }

        private void dirtyUpdate()
        {
            label.text = model.ValueLabel ?? String.Empty;
            // The price row shows only when ValueLabel is non-empty; a null label becomes empty
            // text and hides the row.
            root.SetActive( !String.IsNullOrEmpty( model.ValueLabel ) );
            tooltip.TooltipString = model.Tooltip;
        }
    }
}
