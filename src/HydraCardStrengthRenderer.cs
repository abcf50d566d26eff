/*
 * Displays a card's strength number and icon, with the color chosen from the strength attribute's
 * modification state. Card type data is fetched on each model change, and its version is added to
 * the subscription version so a type change triggers a refresh. Creatures get colored text,
 * enchantments and spells hide the icon, and other types show the value only when there is one.
 */
using cardinal.src.data;
using solnerex.core.attributes;
using UnityEngine;
using hydra.enums;

public class HydraCardStrengthRenderer : VersionedSubscriber<HydraStrength>
{
    [SerializeField] private FreeTypePluginTextArea textArea;
    [SerializeField] private GameObject icon;

    private HydraCardTypeData cardType;
    [SerializeField] private Color normalColor = Color.white;
    [SerializeField] private Color modUpColor = Color.green;
    [SerializeField] private Color modDownColor = Color.red;
    [SerializeField] private Color modBuffThenDebuffColor = Color.magenta;

    private void Awake()
    {
        textArea.Text = null;
        iconActive = false;
    }

    protected override void modelChanged()
    {
        base.modelChanged();

        cardType = model.GetOne<HydraCardTypeData>();
    }


    protected override ulong version
    {
        get { return base.version + (cardType != null ? cardType.Version : 0L); }
    }

    protected override void dirtyUpdate()
    {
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
                // For types that aren't creatures, a null strength hides the icon and sets the
                // text to an empty string.
                showText = model.Value != null;
                textArea.Text = (model.Value != null) ? model.Value.ToString() : string.Empty;
                break;
        }

        iconActive = showText;
    }

    private void colorText()
    {
        // Creatures with no value show 0 rather than blank text.
        textArea.Text = model.Value != null ? model.Value.ToString() : "0";

        // Special case because of the way Glurg works: Get color for baseCreatureStrengthBecauseOfGlurg, not final, buffed strength
        if (model.Composition.Has<HydraWoundedStrengthData>() 
            && model.Composition.GetOne<HydraWoundedStrengthData>().StrengthIsWounded)
        {
            // The wounded-strength flag overrides every modification state; the early return skips
            // the switch below.
            textArea.InitialColor = modBuffThenDebuffColor;
            return;
        }

        // Normal case: Get color for final, buffed strength
        switch (AttributeColorer.GetState(model.Attribute))
        {
            case AttributeColorer.State.ModUp:
                textArea.InitialColor = modUpColor;
                break;
            case AttributeColorer.State.ModDown:
                textArea.InitialColor = modDownColor;
                break;
            // Any other state, including mixed ones such as ModUpDown, uses the normal color here.
            default:
                textArea.InitialColor = normalColor;
                break;
        }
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
