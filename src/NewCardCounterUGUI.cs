/*
 * Shows a badge with the number of new card stacks. It redraws only on frames where the model
 * located in Start reports a version different from the last one seen, and a count of zero or less
 * hides the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCardCounterUGUI : MonoBehaviour
{
    [SerializeField] private Text countLabel;
    [SerializeField] private Image countBackground;

    private CardinalNewArchetypes newArchetypes;
    /// <summary>
    /// Starts at 0, so the first frame redraws unless the model's version is also 0.
    /// </summary>
    private ulong cachedVersion;

    private void Start()
    {
        newArchetypes = solnerex.core.Finder.FindOrThrow<CardinalNewArchetypes>();
    }

    private void Update()
    {
        if (cachedVersion != newArchetypes.Version)
        {
            cachedVersion = newArchetypes.Version;

            int newStackCount = newArchetypes.TotalNewStacks;
            if (newStackCount > 0)
            {
                countLabel.text = newStackCount.ToString();
                countBackground.gameObject.SetActive(true);
            }
            else
            {
                countBackground.gameObject.SetActive(false);
            }
        }
    }
}
