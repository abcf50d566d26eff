/*
 * Shows a claim-rewards button only while the selected adventure is in the Rewards state. A click
 * runs a ClaimRewards command for that adventure, which is interrupted if the session disconnects.
 */
using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.src.util;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;

public class AdventureClaimRewardsButton : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private GameObject root;

    private AdventureProvider adventureProvider;

    private void Awake()
    {
        // Starts hidden so the button cannot show before the first Update reads the adventure
        // state.
        root.SetActive(false);
    }

    private void Start()
    {
        adventureProvider = solnerex.core.Finder.FindOrThrow<AdventureProvider>();
        button.onClick.AddListener(handleClick);
    }

	private void Update()
	{
        if (adventureProvider.SelectedAdventure.State == AdventureModel.States.Rewards)
        {
            root.SetActive(true);
        }
        else
        {
            root.SetActive(false);
        }
	}

	private void handleClick()
    {
        Debug.Log("claiming from rewards button");
        CommandUtil.Execute(new ClaimRewards(adventureProvider.SelectedAdventure, false).InterruptOnDisconnect());
    }
}
