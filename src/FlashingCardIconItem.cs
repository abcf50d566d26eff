/*
 * List item that renders a FlashingCardIcon. Each frame it passes the data's icon to the sibling
 * icon renderer. When the data is marked New, it flashes once and clears the flag so the flash
 * doesn't repeat.
 */
using solnerex.core.layout.itemlist;
using UnityEngine;

[RequireComponent(typeof(HydraCardIconRenderer), typeof(FlashEffect), typeof(SimpleBounds))]
public class FlashingCardIconItem : MonoBehaviour, IHydraItemRenderer<FlashingCardIcon>
{
    private FlashEffect flash;
    private HydraCardIconRenderer icon;

    private void Start()
    {
        flash = GetComponent<FlashEffect>();
        icon = GetComponent<HydraCardIconRenderer>();
    }

    private void Update()
    {
        if (icon.Icon != Data.Icon)
        {
            icon.Icon = Data.Icon;
        }
        
        if (Data.New)
        {
            flash.Flash();
            Data.New = false;
        }
    }

    public FlashingCardIcon Data { get; set; }
    public bool Selected { get; set; }
    public int Index { get; set; }
    object IListItem.Data
    {
        get { return Data; }
        set
        {
            FlashingCardIcon data = (FlashingCardIcon)value;
            // Assigns only when the reference changes; a value of any other type throws on the
            // cast.
            if (Data != data) Data = data;
        }
    }

    GameObject IGameObject.gameObject { get { return gameObject; } }
    Transform IGameObject.transform { get { return transform; } }
}
