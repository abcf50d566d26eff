/*
 * Drives one difficulty toggle from the landing node's SelectedDifficulty. On each model change it
 * enables the toggle if any child node of that difficulty is not Locked, fires the matching
 * available or unavailable event, and switches the toggle on when that difficulty is selected. The
 * user switching it on selects that difficulty.
 */
using System.Linq;
using cardinal.src.stories.data;
using cardinal.src.stories.messages;
using solnerex.core.data;
using solnerex.core.localization;
using hydra.enums;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.stories.storylanding
{
	[RequireComponent(typeof(Toggle))]
	public class DifficultyToggle : Subscriber<SelectedDifficulty>
	{
		Toggle _toggle;
		[SerializeField] private string locKeyFormat = "stories.difficulty.{0}";
		[SerializeField] private DifficultyLevel difficulty;
		[SerializeField] private UnityEvent onUnavailable;
		[SerializeField] private UnityEvent onAvailable;
		[SerializeField] private Text textField;

		Toggle toggle
		{
			get
			{
				if (_toggle == null) _toggle = GetComponent<Toggle>();

				return _toggle;
			}
		}

		protected override void start()
		{
			// For a Hard toggle the key becomes stories.difficulty.Hard before it is localized.
			textField.text = L.LT(string.Format(locKeyFormat, difficulty.ToString()));
		}

		protected override void modelChanged()
		{
			bool isAvailable = false;
			
			var pcs = Model.Composition.GetOne<StoryNodeComponent>().Children
				.Where(x => x.Composition.GetOne<StoryDifficultyLevelData>().Difficulty == difficulty);
			
			foreach (var ps in pcs)
			{
				if (ps.State != State.Locked)
				{
					isAvailable = true;
					break;
				}
			}

			if (isAvailable == true)
			{
				onAvailable.Invoke();
			}
			else
			{
				onUnavailable.Invoke();
			}

			toggle.interactable = isAvailable;

			if (Model.Difficulty == difficulty)
			{
				toggle.isOn = true;
			}
		}


		public void Event_OnToggleChanged(bool on)
		{
			// Off events are ignored, so only the toggle being switched on changes the selection.
			if (on == true)
			{
				Model.Select(difficulty);
			}
		}
	}
}
