/*
 * Displays a card's health number and icon, with the text color chosen from the health attribute's
 * modification state and whether the card is wounded. Card type and wounded data are looked up on
 * each model change, and the card type's version is added to the subscription version so a type
 * change triggers a refresh. Creatures get colored text and a damage overlay, enchantments and
 * spells hide the icon, and other types show plain text.
 */
using solnerex.core.attributes;
using hydra.attributes;
using UnityEngine;
using hydra.enums;

public class HydraCardHealthRenderer : VersionedSubscriber<HydraHealth>
{
    [SerializeField] private FreeTypePluginTextArea textArea;
    [SerializeField] private GameObject icon;
    [SerializeField] private Renderer damageRenderer;

    private HydraCardTypeData cardType;
    private HydraIsWounded isWounded;
    [SerializeField] private Color normalColor = Color.white;
    [SerializeField] private Color modUpColor = Color.green;
    [SerializeField] private Color modDownColor = ColorUtil.RGB(175, 0, 175);
    [SerializeField] private Color damagedColor = Color.red;

    private void Awake()
    {
        // The icon starts hidden and the overlay off until the first update supplies a value.
        textArea.Text = null;
        iconActive = false;
        setDamageRenderer(false);
    }

    protected override void modelChanged()
    {
        base.modelChanged();
        
        cardType = model.TryGetOne<HydraCardTypeData>();
        isWounded = model.TryGetOne<HydraIsWounded>();
    }

    protected override ulong version
    {
        get { return base.version + (cardType != null ? cardType.Version : 0L); }
    }

    protected override void dirtyUpdate()
    {
        // A null health hides the icon and clears the text before the card type is checked.
        if (!model.Value.HasValue)
        {
            iconActive = false;
            textArea.Text = null;
            return;
        }
        
        iconActive = true;
        bool showText = true;

        switch (cardType.CardType)
        {
            case CardTypes.Creature:
                colorText();
                break;
            case CardTypes.Enchantment: // Fall down
            case CardTypes.Spell:
                showText = false;
                break;
            default:
                textArea.Text = model.Value.ToString();
                break;
        }

        iconActive = showText;
    }

    private void colorText()
    {
        textArea.Text = model.Value.ToString();

        bool damaged = false;
        bool woundedHealth = isWounded != null && isWounded.Value == true;

        // Damaged is the only state that turns the overlay on; every other state turns it off, so
        // a card that is no longer damaged loses the overlay.
        switch (HealthColorer.GetState(model.Attribute, woundedHealth))
        {
            case HealthColorer.State.ModUp:
                textArea.InitialColor = modUpColor;
                break;
            case HealthColorer.State.ModDown:
                textArea.InitialColor = modDownColor;
                break;
            case HealthColorer.State.Damaged:
                textArea.InitialColor = damagedColor;
                damaged = true;
                break;
            default:
                textArea.InitialColor = normalColor;
                break;
        }

        setDamageRenderer(damaged);
    }

    private void setDamageRenderer(bool on)
    {
        // The overlay is optional; when none is assigned, only the text changes.
        if (damageRenderer != null) damageRenderer.enabled = on;
    }

    private bool iconActive
    {
        set
        {
            // SetActive is called only when the state actually differs.
            if (icon.activeSelf != value) icon.SetActive(value);
        }
    }
}
