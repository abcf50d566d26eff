/*
 * Renders one title entry in the profile's title list. SetData reads the title's achievement
 * attributes to fill its texts, progress bar, rarity backer and toggle, and sets Animator
 * parameters for the owned and selected states. Turning on the toggle of an owned title calls the
 * parent TitlesRenderer's UpdateTitle, which sets Selected on the renderers. Hover triggers fire
 * only while the input manager reports a cursor.
 */
namespace cardinal.src.profile.rendering
{
	using solnerex.core;
	using solnerex.core.achievements;
	using cardinal.src.data;
	using hydra.attributes;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	[RequireComponent(typeof(Animator))]
	internal class TitleItemRenderer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// Holds the same value as id; TitlesRenderer matches renderers by this property.
		/// </summary>
		public AchievementID AchievementID { get; private set; }

		private AchievementID id;

		[SerializeField] private Text Name;
		[SerializeField] private Text AchievedText;
		[SerializeField] private Text UnachievedText;
		[SerializeField] private Text UnachievedProgress;
		[SerializeField] private Toggle toggle;
		[SerializeField] private GameObject progressBarRoot;
		[SerializeField] private Image progressBarFill;
		[SerializeField] private GameObject commonBacker;
		[SerializeField] private GameObject rareBacker;
		[SerializeField] private GameObject epicBacker;

		private bool owned;

		public bool Selected
		{
			get
			{
				return _selected;
			}

			set
			{
				// The Animator changes only on a transition. True to false clears
				// Profile_IsSelected and fires the deselect trigger; false to true sets the bool;
				// reassigning the same value changes nothing.
				if (_selected && !value)
				{
                    TitleAnimator.SetBool("Profile_IsSelected", false);
             
					TitleAnimator.SetTrigger("Profile_TitleDeselect");
				}
				else if (!_selected && value)
				{
                    TitleAnimator.SetBool("Profile_IsSelected", true);
				}

				_selected = value;
			}
		}

		private bool _selected;

		private Animator _animator;

        private Animator TitleAnimator 
        {
            get 
            {
                // Fetched once on first use; RequireComponent guarantees the Animator is present.
                if (_animator == null) 
                { 
                    _animator = GetComponent<Animator>();                    
                }

                return _animator;
            }

            set { _animator = value; }
        }

		public void SetData(AchievementID id, bool selected, bool titleOwned, int activations)
		{
			 
            // owned, Selected and AchievementID are set before the lookup, so the Animator state
            // updates even when id is absent from Achievements.All and the rest is skipped.
            owned = titleOwned;
			Selected = selected;
			AchievementID = id;

			if (owned)
			{
				TitleAnimator.SetBool("Profile_TitleAchieved", true);
			}

			TitleAnimator.SetTrigger("Profile_IsSelectedDecided");

			var achievements = Finder.FindOrThrow<Achievements>();

			this.id = id;

			AchievementComponent achievementInfo;
			if (achievements.All.TryGetValue(id, out achievementInfo))
			{
				var ro = (solnerex.core.attributes.ReadOnlyAttributes)achievementInfo;

				int? activationsNeeded = ro.GetAttribute(HydraAttributes.ActivationsNeeded).Value;
				Name.text = (string)achievementInfo.Name;

				var description = ro.GetAttribute(HydraAttributes.Description).Value.DisplayText;

				if (owned)
				{
					AchievedText.text = CardTextParsing.ParseGameText(description, ro);
					progressBarFill.fillAmount = 0;
				}
				else
				{
					string progress;
					// A bar appears only when more than one activation is needed. For example, 3
					// of 5 shows "(3/5)" and fills 0.6, and Clamp01 caps the fill at 1 when
					// activations exceed the need.
					if(activationsNeeded.HasValue && activationsNeeded > 1)
					{
						
						progressBarRoot.SetActive(true);
						progress = string.Format("({0}/{1})", activations, activationsNeeded.ToString());
						UnachievedProgress.text = progress;
						progressBarFill.fillAmount = Mathf.Clamp01((float)activations / activationsNeeded.Value);
					}
					else
					{
						progressBarRoot.SetActive(false);
						UnachievedProgress.text = string.Empty;
						progressBarFill.fillAmount = 0;
					}
					 
					UnachievedText.text = CardTextParsing.ParseGameText(description, ro);
					toggle.interactable = false;
				}

				toggle.group = GetComponentInParent<ToggleGroup>();

				// The listener is removed while isOn is set from code, so that change does not
				// reach ValueChanged. previousOn is synced so the next user change compares
				// against it.
				toggle.onValueChanged.RemoveListener(ValueChanged);
				toggle.isOn = selected;
				previousOn = selected;
				toggle.onValueChanged.AddListener(ValueChanged);

				var em = ro.GetAttribute(HydraAttributes.HydraRarity).Value;

				// Rarity maps to backer as follows: Uncommon shows rareBacker, Rare shows
				// epicBacker, and Common or no rarity shows commonBacker; any other rarity shows
				// none.
				rareBacker.SetActive(em.HasValue && em.Value == hydra.enums.Rarities.Uncommon);
				epicBacker.SetActive(em.HasValue && em.Value == hydra.enums.Rarities.Rare);
				commonBacker.SetActive(!em.HasValue || em.Value == hydra.enums.Rarities.Common);
			}
		}

		private bool previousOn;

		private readonly string ActivationsNeededString = string.Format("[var:{0}]", HydraAttributes.ActivationsNeeded.Key);

		private void ValueChanged(bool isOn)
		{
			if (!owned)
			{
				return;
			}

			// Only an off-to-on change of an owned title selects it; turning the toggle off only
			// updates previousOn.
			if (isOn && !previousOn)
			{
				owned = true;
				TitleAnimator.SetTrigger("Profile_TitleOver_Off");
				TitleAnimator.ResetTrigger("Profile_TitleOver");

				GetComponentInParent<TitlesRenderer>().UpdateTitle(id);
			}

			previousOn = isOn;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (Finder.FindOrThrow<solnerex.core.input.InputManager>().Cursor.HasValue)
			{
				// Each trigger resets the opposite one so a pending stale trigger cannot fire
				// after it.
				TitleAnimator.SetTrigger("Profile_TitleOver");
				TitleAnimator.ResetTrigger("Profile_TitleOver_Off");
			}
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (Finder.FindOrThrow<solnerex.core.input.InputManager>().Cursor.HasValue)
			{				          
                TitleAnimator.SetTrigger("Profile_TitleOver_Off");
				TitleAnimator.ResetTrigger("Profile_TitleOver");
			}
		}
	}
}
