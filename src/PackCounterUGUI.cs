/*
 * Shows the player's owned pack count on a label, and hides the label, background and hint objects
 * when the count is zero. It starts hidden, reads the owned-packs model in Start, and polls it
 * each frame, redrawing only when the total changes.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.packOpening;

public class PackCounterUGUI : MonoBehaviour
{
	[SerializeField] private Text countLabel;
	[SerializeField] private bool hideIfCountZero = true;
	[SerializeField] private bool onlyShowOpenableCount = true;
	[SerializeField] private Image countBackground;
	[SerializeField] private GameObject[] optionalHints;

	private OwnedPacks packs;
	private uint? cachedCount;

	private void Awake()
	{
		this.show(false);
	}

	private void Start()
	{
		packs = solnerex.core.Finder.FindOrThrow<OwnedPacksProvider>().Model;
	}

	private void Update()
	{
		// cachedCount starts null, so the first frame always redraws. After that, redraws are
		// keyed on TotalCount only, even when the label shows the openable count.
		if (packs.TotalCount != cachedCount || !cachedCount.HasValue)
		{
			cachedCount = packs.TotalCount;

			if (packs.TotalCount > 0 || !hideIfCountZero)
			{
				countLabel.text = onlyShowOpenableCount ? 
					packs.TotalOpenableCount.ToString() :
					packs.TotalCount.ToString();

				this.show(true);
			}
			else
			{
				this.show(false);
			}
		}
	}

	/// <summary>
	/// The background is optional and may be null. Hints are toggled only when their state differs,
	/// and hiding also empties the label.
	/// </summary>
	private void show(bool doShow)
	{
		if (doShow)
		{
			if (countBackground != null)
			{
				countBackground.enabled = true;
			}

			foreach (GameObject hint in optionalHints)
			{
				if (!hint.activeSelf)
				{
					hint.SetActive(true);
				}
			}
		}
		else
		{
			countLabel.text = string.Empty;

			if (countBackground != null)
			{
				countBackground.enabled = false;
			}

			foreach (GameObject hint in optionalHints)
			{
				if (hint.activeSelf)
				{
					hint.SetActive(false);
				}
			}
		}
	}
}
