/*
 * Binds a dropdown of rarity icons to a RarityFilter model in both directions: model changes set
 * the shown option, and picking an option rewrites the filter. Options are built on the first
 * model change, and any non-primary press closes the open list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.input.click;
using hydra.enums;
using hydra.deckeditor.data;


namespace cardinal.src.ui
{
	class RarityDropdownSubscriber : Subscriber<RarityFilter>
	{
		[SerializeField]
		Dropdown dropdown;

		[SerializeField]
		Sprite allRarities;

		[SerializeField]
		Sprite common;

		[SerializeField]
		Sprite uncommon;

		[SerializeField]
		Sprite rare;

		[SerializeField]
		Sprite epic;

		private List<Dropdown.OptionData> options;
		/// <summary>
		/// Order matters: each entry's index is its dropdown option index, and Invalid at index 0
		/// stands for the "All" option.
		/// </summary>
		List<Rarities> rarities = new List<Rarities>
		{
			Rarities.Invalid,
			Rarities.Common,
			Rarities.Uncommon,
			Rarities.Rare,
			Rarities.Epic
		};

		void Awake() 
		{
			// Clears options set up in the inspector so only the ones built from the rarities list
			// appear.
			dropdown.options.Clear();
			dropdown.value = 0;
			dropdown.RefreshShownValue();
		}

		protected override void start()
		{
			base.start();
			Finder.FindOrThrow<InputManager>().AddListener<PressStartedEvent>(handlePress);
		}

		protected override void onDestroy()
		{
			InputManager.Find().RemoveListener<PressStartedEvent>(handlePress);
			base.onDestroy();
		}

		private void handlePress(PressStartedEvent evt)
		{
			if(!evt.Press.IsPrimaryPress())
			{
				dropdown.Hide();
			}
		}

		Dropdown.OptionData rarityToOption(Rarities rarity)
		{
			Dropdown.OptionData o;
			switch(rarity)
			{

				case Rarities.Common:
					o = new Dropdown.OptionData(rarity.LocalizeValue(), common);
					break;

				case Rarities.Uncommon:
					o = new Dropdown.OptionData(rarity.LocalizeValue(), uncommon);
					break;

				case Rarities.Rare:
					o = new Dropdown.OptionData(rarity.LocalizeValue(), rare);
					break;

				case Rarities.Epic:
					o = new Dropdown.OptionData(rarity.LocalizeValue(), epic);
					break;

				default:
					o = new Dropdown.OptionData(L.LT("enum.hydra.enums.Rarities.All"), allRarities);
					break;
			}

			return o;
		}

		void buildDropdownList()
		{
			if (options == null)
			{
				options = rarities.Select(rarityToOption).ToList();
				dropdown.AddOptions(options);
			}
		}

		/// <summary>
		/// "All" empties the filter; a rarity that is already selected leaves it alone; any other
		/// rarity resets the filter so that it holds just that one.
		/// </summary>
		void setFilter(int optionIndex)
		{
			Rarities filter = rarities[optionIndex];

			if(filter == Rarities.Invalid)
			{
				// set filter to all
				model.Reset();
			}
			else
			{
				if(!model.IsSelected(filter))
				{
                    model.Reset();
                    model.Select(filter);
				}
			}
		}

		protected override void modelChanged()
		{
			buildDropdownList();
			if(model.Count == 0)
			{
				// set the rarity dropdown to the "all" option
				dropdown.value = 0;
			}
			else
			{
				// Shows the first selected rarity; a value missing from the list gives IndexOf -1,
				// which clamps to 0, the "All" option.
				dropdown.value = Math.Max(0, rarities.IndexOf(model.First()));
			}
			dropdown.RefreshShownValue();

			// Removing before adding leaves exactly one setFilter listener however often the model
			// changes.
			dropdown.onValueChanged.RemoveListener(setFilter);
			dropdown.onValueChanged.AddListener(setFilter);
		}
		
	}
}
