/*
 * Rebuilds the dialog's button row whenever the model changes. Existing button objects are
 * destroyed, and new ones are generated from the model's button list with this class as prefab
 * provider. Each new button is numbered by its position. The prefab is picked by the button's
 * flavor: unknown flavors use the default prefab, and a null button model yields no prefab.
 */
using System;
using System.Collections.Generic;
using cardinal.src.ui;
using solnerex.core.data;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.dialogs.dataRenderers
{
	public class DialogButtons : VersionedSubscriber<DialogButtonsData>, IPrefabProvider<SimpleDialogButtonModel>
	{
		[SerializeField]
		private DialogButtonRender buttonPrefab = null;
		[SerializeField]
		private DialogButtonRender cancelButtonPrefab = null;
		[SerializeField]
		private DialogButtonRender playButtonPrefab = null;
		[SerializeField]
		private DialogButtonRender faustianButtonPrefab = null;
		private readonly List<DialogButtonRender> items = new List<DialogButtonRender>();

		protected override void dirtyUpdate()
		{
			foreach (var buttonSprite in items)
			{
				if (buttonSprite != null && buttonSprite.gameObject != null)
				{
					// Unity defers Destroy to the end of the frame, so the old buttons can briefly
					// exist alongside the new ones.
					UnityEngine.Object.Destroy(buttonSprite.gameObject);
				}
			}
			items.Clear();

			CardinalListUtil.GenerateItems(this.model.Buttons, this, transform, items);
			for (var i = 0; i < items.Count; i++)
			{
				items[i].Index = i;
			}
		}

		IView<SimpleDialogButtonModel> IPrefabProvider<SimpleDialogButtonModel>.GetPrefab(SimpleDialogButtonModel datum)
		{
			return datum == null ? null : getPrefabForFlavor(datum);
		}

		private DialogButtonRender getPrefabForFlavor(SimpleDialogButtonModel buttonModel)
		{
			DialogButtonRender prefab = null;
			switch(buttonModel.SelectedFlavor) {
				case SimpleDialogButtonModel.Flavors.Cancel:
					prefab = cancelButtonPrefab;
					break;
				case SimpleDialogButtonModel.Flavors.Play:
					prefab = playButtonPrefab;
					break;
				case SimpleDialogButtonModel.Flavors.Faustian:
					prefab = faustianButtonPrefab;
					break;
				case SimpleDialogButtonModel.Flavors.DEFAULT:
				default:
					prefab = buttonPrefab;
					break;
			}
			return prefab;
		}
	}
}
