/*
 * Localizes and shows a tooltip string in a label, and keeps the tooltip invisible until its
 * layout size settles. Each Update applies the localized text again and then compares the
 * RectTransform's sizeDelta with the cached size. On the first check or any change, it hides the
 * group and restarts the count. It shows the group once the size has held for stabilityBuffer
 * frames.
 */
using UnityEngine;
using UI = UnityEngine.UI;

using solnerex.core.localization;

namespace cardinal.src.ui.tooltips {
	[RequireComponent(typeof(RectTransform), typeof(CanvasGroup))]
	public class StringTooltip : MonoBehaviour {

		[SerializeField]
		private string tooltipString;

		[SerializeField]
		private UI.Text label = null;
		[SerializeField]
		private CanvasGroup group = null;

		public RectTransform RectTransform {get; private set;}

		private readonly LocalizedString model = new LocalizedString();
		private int stabilityBuffer = 2;
		private Vector2? cachedSize = null;
		private int lastChangeFrameCount = 0;

		public string TooltipString {
			get {
				return this.tooltipString;
			}
			set {
				// Only a changed value updates the label at once; Update applies it again every
				// frame anyway.
				if( this.tooltipString != value ) {
					this.tooltipString = value;
					this.updateTooltip();
				}
			}
		}

		private void Awake() {
			this.RectTransform = (RectTransform) base.transform;
			this.group = this.gameObject.GetComponentOrThrow<CanvasGroup>();
			this.group.alpha = 0f;
		}

		private void Update () {
			this.updateTooltip();
			this.updateAlpha();
		}

		private void OnEnable() {
			// Enabling starts hidden, but cachedSize and lastChangeFrameCount keep their old
			// values. An unchanged size can therefore show the tooltip again on the next Update.
			this.group.alpha = 0f;
		}

		private void updateTooltip() {
			this.model.Set( this.TooltipString );
			this.label.text = this.model;
		}

		private void updateAlpha() {
			if(this.cachedSize == null || this.cachedSize != this.RectTransform.sizeDelta) {
				this.group.alpha = 0f;
				this.lastChangeFrameCount = Time.frameCount;
				this.cachedSize = this.RectTransform.sizeDelta;
			}
			else if(this.group.alpha != 1f && Time.frameCount - this.lastChangeFrameCount >= this.stabilityBuffer) {
				this.group.alpha = 1f;
			}
		}
	}
}
