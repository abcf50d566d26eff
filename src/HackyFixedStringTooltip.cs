/*
 * Creates a string tooltip through the required TriggeredInstantiator on Start and fills it with
 * the localized text for the serialized locToken.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

[RequireComponent(typeof(TriggeredInstantiator))]
public class HackyFixedStringTooltip : MonoBehaviour
{
	private HackyStringTooltip tooltip;

	[SerializeField] private string locToken = null;

	public HackyFixedStringTooltip()
	{
		
	}

	private void Start()
	{
		if(tooltip == null)
		{
			tooltip = GetComponent<TriggeredInstantiator>().Instantiate<HackyStringTooltip>();
		}

		tooltip.Data = L.LT(locToken);
	}
}
