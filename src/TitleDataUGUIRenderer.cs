/*
 * Shows an account title as a text label over a backer sprite picked by rarity, and hides both
 * when there is no title. Awake clears the label and hides both objects. After that, modelChanged
 * from the Subscriber base fills the text, picks the sprite and shows them, or hides them when the
 * model is null or its title is empty.
 */
using cardinal.src.account;

using solnerex.core.account;
using solnerex.core.data.composition;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

public class TitleDataUGUIRenderer : Subscriber<AccountTitleData>
{
	[SerializeField]
	private Text textArea;
	[SerializeField]
	private Image backerImage;

	[SerializeField]
	private Sprite commonBacker;
	[SerializeField]
	private Sprite rareBacker;
	[SerializeField]
	private Sprite epicBacker;

	private void Awake()
	{
		textArea.text = null;
		setBacker(null);
		setActive(false);
	}

	private void setActive(bool isOn)
	{
		textArea.gameObject.SetActive(isOn);
		backerImage.gameObject.SetActive(isOn);
	}

	private void setBacker(Rarities? rarity)
	{
		// Uncommon gets the rare backer and Rare gets the epic backer. Null or Common gets the
		// common backer. Any other rarity leaves the current sprite in place.
		if (rarity == Rarities.Uncommon)
		{
			backerImage.sprite = rareBacker;
		}
		else if (rarity == Rarities.Rare)
		{
			backerImage.sprite = epicBacker;
		}
		else if (rarity == null || rarity == Rarities.Common)
		{
			backerImage.sprite = commonBacker;
		}
	}

	protected override void modelChanged()
	{
		if (model != null && !string.IsNullOrEmpty(model.LocalizedTitle))
		{
			textArea.text = model.LocalizedTitle;
			setBacker(model.Rarity);
			setActive(true);
		}
		else
		{
			// Hiding leaves the last text and sprite set, so they show again only after a later
			// model with a title overwrites them.
			setActive(false);
		}
	}
}
