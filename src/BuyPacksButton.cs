/*
 * Buys a fixed pack archetype with gold when clicked. Awake subscribes the click handler on this
 * transform, and BuyPack builds a purchase command and passes it to the shared CommandExecutor.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.commands;
using solnerex.core.archetypes;
using solnerex.core.input.click;
using hydra.commerce.commands;

/// <summary>
/// Button that purchases a fixed pack archetype with gold when clicked
/// </summary>
public class BuyPacksButton : MonoBehaviour
{
	void Awake()
	{
		this.transform.AddListener<ClickedEvent>(click);
	}

	void OnDestroy()
	{
		// Removes the same handler Awake added, so later clicks on this transform no longer call
		// into this component.
		this.transform.RemoveListener<ClickedEvent>(click);
	}

	void click(ClickedEvent evt)
	{
		this.BuyPack();
	}

	public void BuyPack()
	{
		Debug.Log("Faux purchasing pack.");

		TEMP_PACK_PurchaseProductsCommand command =
			new TEMP_PACK_PurchaseProductsCommand(
				new ArchetypeID("31a47380-d229-11e3-9c1a-0800200c9a66"),
				"GoldCurrency");

		// FindOrThrow throws if no CommandExecutor is registered, so in that case the command is
		// never executed.
		solnerex.core.Finder.FindOrThrow<CommandExecutor>().Execute(command);
	}
}
