/*
 * Switches a card between its default and protector templates to match the render mode's current
 * template, and drives a guard animator and a sound on transitions. The animator gets Toggle when
 * protector turns on and ToggleOff when it turns off; a flag tracks the state so repeated updates
 * fire nothing. The gain sound plays only when the template changes to protector after at least
 * one earlier update.
 */
using cardinal.src.audio;
using solnerex.core.data;
using solnerex.core.render;
using UnityEngine;
using hydra.enums;

public class HydraCardTemplateRenderer : VersionedSubscriber<HydraRenderModeData>
{
    [SerializeField] private GameObject defaultTemplate;
    [SerializeField] private GameObject protectorTemplate;
    [SerializeField] private Animator guardToggleEffectAnimator;
    [SerializeField] private string gainProtectorSound = "Fx_protector";
    [SerializeField] private bool soundFollowsTransform; //true if you want to emit the sound in the same position the gameObject emitting it
                                                         //if false, the sound will be always emitted in the card's position,regardless the gameObject's current position.

    private bool guardToggleState = false;

    /// <summary>
    /// Stays null until the first update, so a card that starts as a protector makes no sound.
    /// </summary>
    private HydraRenderModeData.Templates? previousTemplate = null;

    private void toggleGuardEffect(bool guardActive)
    {
        if (guardActive != guardToggleState)
        {
            guardToggleState = guardActive;
            if (guardToggleState)
            {
                guardToggleEffectAnimator.SetTrigger("Toggle");
            }
            else
            {
                guardToggleEffectAnimator.SetTrigger("ToggleOff");
            }
        }
    }

    protected override void dirtyUpdate()
    {
        HydraRenderModeData.Templates currentTemplate = model.CurrentTemplate();
        defaultTemplate.SetActive(currentTemplate == HydraRenderModeData.Templates.Default);
        bool isProtector = currentTemplate == HydraRenderModeData.Templates.Protector;
        protectorTemplate.SetActive(isProtector);
        toggleGuardEffect(isProtector);

        // Example: Default followed by Protector plays the sound; Protector followed by Protector
        // plays nothing.
        if (previousTemplate.HasValue && (previousTemplate.Value != currentTemplate || previousTemplate == null))
        {
            if (currentTemplate == HydraRenderModeData.Templates.Protector)
            {
				if (soundFollowsTransform)
                	AudioUtil.Play(gainProtectorSound, transform);
				else
					AudioUtil.Play (gainProtectorSound, transform.position);
            }
        }

        previousTemplate = currentTemplate;
    }
}
