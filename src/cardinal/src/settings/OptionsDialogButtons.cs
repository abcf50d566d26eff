/*
 * Builds one dialog button per option in the menu options data and sizes the layout to the button
 * count. Each generated button gets its list position as Index. On a click, the matching option's
 * Action is stored in model.Selected, but only while nothing is selected yet, so the first click
 * wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data.providers;
using solnerex.core.events;
using cardinal.src.ui;
using solnerex.core.data;

namespace cardinal.src.settings
{
	
	public class OptionsDialogButtons : Subscriber<MenuOptionsData>, IPrefabProvider<SimpleDialogButtonModel>
	{
		[SerializeField]
		private DialogButtonRender buttonPrefab = null;

		[SerializeField]
		private float spacingFourItems = 40f;
		[SerializeField]
		private float spacingFiveItems = 30f;
		[SerializeField]
		private float spacingSixItems = 20f;

		[SerializeField]
		private float heightFourItems = 400f;
		[SerializeField]
		private float heightFiveItems = 400f;
		[SerializeField]
		private float heightSixItems = 460f;

		private HorizontalOrVerticalLayoutGroup layout;
		private RectTransform rectTransform;

		private void Awake()
		{
			layout = GameObjectUtil.GetComponentOrThrow<HorizontalOrVerticalLayoutGroup>(gameObject);
			rectTransform = GameObjectUtil.GetComponentOrThrow<RectTransform>(gameObject);
			//size defaults to five buttons
			layout.spacing = spacingFiveItems;
			rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, heightFiveItems);
		}

		protected override void start()
		{
			base.start();
			transform.AddListener<DialogButtonRender.Clicked>(handleClick);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			var buttons = new List<DialogButtonRender>();
			CardinalListUtil.GenerateItems(model.Options.Cast<SimpleDialogButtonModel>(), this, transform, buttons);
			for (var index = 0; index < buttons.Count; index++)
			{
				buttons[index].Index = index;
			}
			//adjust spacing and rect size to the number of buttons
			if (buttons.Count >= 6){
				// Six or more buttons use the six-item values; four or fewer, zero included, fall
				// through to the four-item values below.
				layout.spacing = spacingSixItems;
				// Only the height changes; the width is kept at the rect's current width.
				rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, heightSixItems);
			}
			else if(buttons.Count == 5){
				layout.spacing = spacingFiveItems;
				rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, heightFiveItems);
			}
			else{
				layout.spacing = spacingFourItems;
				rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, heightFourItems);
			}
		}

		private void handleClick(DialogButtonRender.Clicked click)
		{
			// Ignores clicks that have no model or button, and any click after an option has been
			// selected.
			if (model != null && click.Button != null && model.Selected == null)
			{
				model.Selected = model.Options[click.Button.Index].Action;
			}
		}

		IView<SimpleDialogButtonModel> IPrefabProvider<SimpleDialogButtonModel>.GetPrefab(SimpleDialogButtonModel datum)
		{
			// Every non-null option uses the same prefab; a null option gets none.
			return datum != null ? buttonPrefab : null;
		}
	}
}
