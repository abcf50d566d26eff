/*
 * Shows a card stack's count as text over a backing object, with an optional premium border, and
 * hides all of it when there is no stack or the count is filtered out. In update, while the
 * stack's Version differs from cached, shouldShowCount decides visibility. The count then goes
 * through the subclass's text hooks, and the border follows the item's premium data. The show and
 * showPremium setters push their values to the scene objects, so the border is active only while
 * both flags are true.
 */
using cardinal.card.data;
using UnityEngine;

public abstract class CardCountRenderer : Subscriber<CardStack>
{
    /// <summary>
    /// countBack must be assigned, because Awake already goes through the show setter, which calls
    /// SetActive on it.
    /// </summary>
    [SerializeField]
    private GameObject countBack;

    [SerializeField]
	private GameObject premiumBorder;

	[SerializeField]
	private bool showOneCount;

	/// <summary>
	/// Reset to 0 on enable; update does its work while the stack's Version differs from this
	/// value.
	/// </summary>
	private ulong cached;

	private bool _show;
	private bool _showPremium;

	protected abstract void setTextString(string text);

	protected abstract void setTextShow(bool show);

	/// <summary>
	/// Defaults to true, so an empty stack shows "0" unless this is cleared; showOneCount defaults
	/// to false, so a single card shows no count.
	/// </summary>
	[SerializeField]
	private bool showZeroCount = true;

	private void Awake()
	{
		show = false;
	}

	protected override void onEnable()
	{
		show = false;
		cached = 0;

		base.onEnable();
	}

	protected override void onDisable()
	{
		show = false;

		base.onDisable();
	}

	protected override void update()
	{
		base.update();

		if (model != null && cached != model.Version)
		{
            if (this.shouldShowCount()) {
                show = true;
                setTextString(model.GetCount().ToString());

                // When the item carries no premium data, the result is null and the border is
                // treated as not premium.
                PremiumCardData premiumCardData = model.GetItem().TryGetOne<PremiumCardData>();
                if (premiumCardData != null && premiumCardData.IsPremium)
                {
                    showPremium = true;
                }
                else
                {
                    showPremium = false;
                }
            }
            else
            {
                show = false;
                showPremium = false;
            }
		}
	}

	private bool show
	{
		get
		{
			return _show;
		}
		set
		{
			_show = value;
			setTextShow(value);
			countBack.gameObject.SetActive(value);

			updatePremium();
		}
	}

	private bool showPremium
	{
		get
		{
			return _showPremium;
		}
		set
		{
			_showPremium = value;

			updatePremium();
		}
	}

	private void updatePremium()
	{
		if (premiumBorder != null)
		{
			premiumBorder.SetActive(show && showPremium);	
		}
	}

    /// <summary>
    /// With default settings: count 0 gives true, count 1 gives false, and count 3 gives true.
    /// </summary>
    protected virtual bool shouldShowCount() {
        if (model == null) {
            return false;
        }
        if (model.GetCount() == 0 && !showZeroCount) {
            return false;
        }
        if (model.GetCount() == 1 && !showOneCount) {
            return false;
        }
        return true;
    }
}
