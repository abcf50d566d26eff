/*
 * Drives a class-pick tile's Animator from pointer events and the selection flow. start writes the
 * tile number, and a data change shows the tile. Hovering toggles the over flag. A qualifying
 * click asks the ArenaClassSelector to select this tile's composition, and the pressed trigger and
 * sound fire only when it accepts. Exit, PresentSelected, SetHasExited and DeselectClass are
 * called from outside to hide, present, mark as hidden or reset the tile.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(Animator))]
	public class ConfigureArenaClassAnimator : Subscriber<ArenaClassPickData>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
	{
		[SerializeField]
		private string tileNumberAnimParameterName = "TileNumber";
		[SerializeField]
		private string pressedAnimParameterName = "Pressed";
		[SerializeField]
		private string mouseOverAnimParameterName = "Over";
		[SerializeField]
		private string showAnimParameterName = "Show";
		[SerializeField]
		private string presentSelectedAnimParameterName = "Present";

		[SerializeField]
		private int tileNumber;
		[SerializeField]
		private ArenaClassSelector classSelector;

		private PlayAudioSound playAudio;
		private Animator animator;
		/// <summary>
		/// Set only by an accepted click and cleared only by DeselectClass; Exit and SetHasExited
		/// leave it unchanged.
		/// </summary>
		private bool isSelected;

		public bool Visible
		{
			get; private set;
		}

		public bool IsSelected
		{
			get { return isSelected; }
		}

		private void Awake()
		{
			animator = GetComponent<Animator>();
			playAudio = GetComponent<PlayAudioSound>();
		}

		protected override void start()
		{
			base.start();
			
			animator.SetInteger(tileNumberAnimParameterName, tileNumber);
		}

		protected override void dataChanged()
		{
			base.dataChanged();
			// Visible stays true after Exit and is cleared only when SetHasExited is called.
			Visible = true;
			animator.SetBool(showAnimParameterName, true);
		}

		public void Exit()
		{
			animator.SetBool(showAnimParameterName, false);
		}

		public void PresentSelected()
		{
			animator.SetTrigger(presentSelectedAnimParameterName);
		}

		public void SetHasExited()
		{
			Visible = false;
		}

		public void DeselectClass()
		{
			animator.SetBool(pressedAnimParameterName, false);
			isSelected = false;
		}
		void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
		{
			animator.SetBool(mouseOverAnimParameterName, true);
		}
		void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
		{
			animator.SetBool(mouseOverAnimParameterName, false);
		}
		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			// Unity's mouse pointer ids are negative and touch ids start at 0, so any touch
			// passes, while mouse buttons other than left are ignored.
			if(eventData.button == PointerEventData.InputButton.Left || eventData.pointerId >= 0)
			{
				if(this.classSelector.SelectClass(this.model.Composition))
				{
					// Only reached when the selector accepts the pick; on a rejection the
					// animation, selection state and sound are all left unchanged.
					animator.SetTrigger(pressedAnimParameterName);
					isSelected = true;
					playAudio.Play();
				}
			}
		}
	}
}
