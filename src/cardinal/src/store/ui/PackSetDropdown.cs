/*
 * Mirrors the ProductSelectData set filter in a Dropdown. Each model change rebuilds one option
 * per set ID in model.Sets, with a label from that set's name key and an icon from its icon key.
 * The dropdown is shown and the animator flag set only when there are at least two sets. User
 * picks flow back into SelectedSetIndex and the stored preference, and dirtyUpdate pushes the
 * model's selection back into the dropdown.
 */
using cardinal.src.assets;
using System.Collections.Generic;
using cardinal.preferences;
using cardinal.store.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.store.ui
{
	public class PackSetDropdown : VersionedSubscriber<ProductSelectData>
	{
		[SerializeField]
		private Dropdown dropdown;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private string dropdownParamName = "HasTitle";

		private readonly List<HydraCardSetData> setList = new List<HydraCardSetData>();
		private ResourceLoader<Sprite> spriteLoader;

		[SerializeField]
		private string assetPathFormat = string.Empty;

		private void Awake()
		{
			dropdown.gameObject.SetActive(false);
			dropdown.onValueChanged.AddListener(valueChanged);

			animator.SetBool(dropdownParamName, false);
		}

		protected override void start()
		{
			base.start();
			spriteLoader = new ResourceLoader<Sprite>(assetPathFormat);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			buildDropdownList();
		}

		private void buildDropdownList()
		{
			dropdown.options.Clear();
			List<Dropdown.OptionData> optionDataList = new List<Dropdown.OptionData>();

			foreach (int storeSet in model.Sets)
			{
				//Had to add the set icon prefix to get around a possible scenario where a set name might match a sprite
				//name. In app purchasing, the friendly names are common and similar.
				string setName = L.LT(string.Format("set.{0}.name", storeSet));
				spriteLoader.AssetName = string.Format("set.{0}.icon", storeSet);
				Sprite sprite = spriteLoader.Asset;

				optionDataList.Add(new Dropdown.OptionData(setName, sprite));
			}

			if (optionDataList.Count > 1)
			{
				dropdown.gameObject.SetActive(true);

				dropdown.AddOptions(optionDataList);
				// A null selection shows the first option.
				dropdown.value = model.SelectedSetIndex ?? 0;
				dropdown.RefreshShownValue();

				animator.SetBool(dropdownParamName, true);
			}
			else
			{
				dropdown.gameObject.SetActive(false);
				animator.SetBool(dropdownParamName, false);
				// With zero or one set the selection is cleared, so the filter lets every product
				// through.
				model.SelectedSetIndex = null;
			}
		}

		private void valueChanged(int value)
		{
			if (model != null)
			{
				// This check turns the call into a no-op when dirtyUpdate sets dropdown.value from
				// the model and the dropdown reports that change back.
				if (model.SelectedSetIndex != value)
				{
					model.SelectedSetIndex = value;
					Prefs.LastViewedPackSetInStore.Set(value);
				}
			}
		}

		protected override void dirtyUpdate()
		{
			dropdown.value = model.SelectedSetIndex ?? 0;
			dropdown.RefreshShownValue();
		}
	}
}
