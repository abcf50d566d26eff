/*
 * Shows a choice picture on the attached Image, loading the sprite named by the DialogImageData
 * model from Resources under "choiceImages" with the name lowercased. Awake caches the Image and
 * hides it, and modelChanged relies on that cached field.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using cardinal.src.dialogs.dataComponents;

[RequireComponent(typeof(Image))]
class CampaignChoiceImageRender : Subscriber<DialogImageData>
{
    Image image = null;
    public CampaignChoiceImageRender()
    {

    }
    
    void Awake()
    {
        image = GetComponent<Image>();
        image.enabled = false;
    }

    protected override void modelChanged()
    {
        // An empty or unresolvable name keeps the previous sprite, so the old image can stay
        // visible.
        if (!string.IsNullOrEmpty(model.Image))
        {
            Sprite currentSprite = Resources.Load<Sprite>(String.Format("choiceImages/{0}", model.Image.ToLower()));
            if (currentSprite != null)
            {
                image.sprite = currentSprite;
            }
        }
        
        // The Image is visible only while a sprite is assigned, whether newly loaded or kept from
        // before.
        image.enabled = (image.sprite != null) ? true : false;
    }

}
