/*
 * Animates a Text label that counts a currency amount from a start value to an end value over a
 * given duration, showing whole numbers formatted by the locale provider. InitCounting stores the
 * range and timing and starts CountCurrency. CountCurrency turns the QuestRewardVFX animator flag
 * on at the start and off once the remaining time falls within beginFadeBeforeEnd, or at the end
 * if that never happened. On Start the counter signals readiness to a parent
 * QuestCurrencyCounterController if there is one.
 */
using System.Collections;
using cardinal.src.localization;
using solnerex.core;
using solnerex.core.localization;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dailyGoals.rendering
{
	public class QuestCurrencyCounter : MonoBehaviour
	{
		private Text currencyRenderer;
		public CurrencyType currencyType;
		[SerializeField]
		private float currencyCount;
		[SerializeField]
		private int countTo;
		private float countDuration;
		private float beginFadeBeforeEnd;//How many seconds before the count ends will we begin fading out VFX.

		[SerializeField]
        private Animator vfxAnimator;
		public Animator fadeInAnimator;

		//AUDIO
		[SerializeField]
		private string currencyAudio;
		//END AUDIO

		private LocaleProvider _localeProvider = null;
		private LocaleProvider localeProvider
		{
			get
			{
				if(_localeProvider == null)
				{
					Finder.FindOrThrow(out _localeProvider);
				}
				
				return _localeProvider;
			}
		}

		public enum CurrencyType
		{
			Gold = 103950,
			Gems = 103960
		}

		void Awake()
		{
			currencyRenderer = GetComponentInChildren<Text>();
		}

		void Start()
		{
			QuestCurrencyCounterController counterController = GetComponentInParent<QuestCurrencyCounterController>();
			if(counterController != null)
			{
				counterController.SignalReady();
			}
		}

		public void InitCounting(int startingCount, int endingCount, float countDuration, float beginFadeBeforeEnd)
		{
			currencyCount = startingCount;
			countTo = endingCount;
			this.countDuration = countDuration;
			this.beginFadeBeforeEnd = beginFadeBeforeEnd;
			StartCoroutine(CountCurrency());
		}

		public int GetCurrencyCount()
		{
			// Returns the count the label is rendering.
			return (int)currencyCount;
		}

		public IEnumerator CountCurrency()
		{
			if(vfxAnimator != null)
			{
				vfxAnimator.SetBool("QuestRewardVFX", true);
			}

			// This is the rate per second; for example, 100 to 400 over 2 seconds gives 150 per
			// second. With no positive duration the count jumps straight to its end value.
			float increment = countTo - currencyCount;
			if(countDuration > 0)
			{
				increment /= countDuration;
			}
			else
			{
				currencyCount = countTo;
			}

			float timeElapsed = 0f;
			bool fadingOut = false;
			// Counting continues while the next step stays on the same side of countTo as the
			// current value, which also makes counting down work; the step that would overshoot is
			// replaced by setting countTo exactly.
			while(currencyCount != countTo && (currencyCount + increment * Time.deltaTime < countTo == currencyCount < countTo))
			{
				currencyCount += increment * Time.deltaTime;
				setText((int)currencyCount);
				yield return null;

				timeElapsed += Time.deltaTime;
				if(vfxAnimator != null && !fadingOut && countDuration - timeElapsed <= beginFadeBeforeEnd)
				{
					vfxAnimator.SetBool("QuestRewardVFX", false);
					fadingOut = true;
				}
			}
			currencyCount = countTo;
			setText((int)currencyCount);

			if(vfxAnimator != null && !fadingOut)
			{
				vfxAnimator.SetBool("QuestRewardVFX", false);
				fadingOut = true;
			}
		}

		public void Event_PlayCurrencyAudio()
		{
			AudioController.Play(currencyAudio);
		}

		private void OnDisable()
		{
			AudioController.Stop(currencyAudio);
		}

		private void setText(int amount)
		{
		    currencyRenderer.text = localeProvider.LocalizeNumberFormat(amount);
		}
	}
}
