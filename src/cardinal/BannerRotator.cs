/*
 * Rotates banner sprites by fading the current one out and the next one in, with one toggle per
 * banner. Start hides toggles past the banner count and starts auto-rotation, which only switches
 * a toggle on. SelectBanner runs the fade for a toggle that is on and cancels any fade still
 * running. Banner 0 shows the default cinematic object instead of a sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal
{
	public class BannerRotator : MonoBehaviour
	{
		public Sprite[] Banners;
		public float RotatorDelay = 5;
		public float FadeSpeed = 1;

		[SerializeField] private SpriteRenderer bannerImage;
		[SerializeField] private Toggle[] toggles;
		[SerializeField] private GameObject defaultCinematic;

		private bool autoRotateMode = true;
		private int currentIndex;
		private Coroutine currentSwap;

		private void Start()
		{
			int count = Banners.Length;
			for (int i = 0; i < toggles.Length; ++i)
			{
				toggles[i].gameObject.SetActive(i < count);
			}

			bannerImage.sprite = Banners[currentIndex];
			setSpriteAlpha(0f);

			StartCoroutine(autoRotate());
		}

		IEnumerator autoRotate()
		{
			while (autoRotateMode)
			{
				yield return new WaitForSeconds(RotatorDelay);
				// Checked again after the wait, so DisableAutoMode during the delay stops rotation
				// without one more switch.
				if (!autoRotateMode)
				{
					break;
				}

				currentIndex++;
				// Wraps round: with 3 banners, the index goes 1, 2, 0, 1.
				if (currentIndex >= Banners.Length)
				{
					currentIndex = 0;
				}

				toggles[currentIndex].isOn = true;
			}
		}

		public void SelectBanner(int bannerNumber)
		{
			if (toggles[bannerNumber].isOn)
			{
				if (currentSwap != null)
				{
					StopCoroutine(currentSwap);
				}

				currentSwap = StartCoroutine(swapBanner(bannerNumber));
			}
		}

		IEnumerator swapBanner(int bannerNumber)
		{
			while (bannerImage.color.a > 0)
			{
				// Alpha is not clamped, so the fade ends at or just below 0. At FadeSpeed 1, a
				// full fade takes about one second.
				setSpriteAlpha(bannerImage.color.a - FadeSpeed * Time.deltaTime);
				yield return null;
			}

			if (bannerNumber == 0)
			{
				defaultCinematic.SetActive(true);
			}
			else
			{
				defaultCinematic.SetActive(false);
				bannerImage.sprite = Banners[bannerNumber];
				while (bannerImage.color.a < 1)
				{
					setSpriteAlpha(bannerImage.color.a + FadeSpeed * Time.deltaTime);
					yield return null;
				}
			}
		}

		public void DisableAutoMode()
		{
			autoRotateMode = false;
		}

		private void setSpriteAlpha(float alpha)
		{
			Color color;
			color = new Color(bannerImage.color.r, bannerImage.color.g, bannerImage.color.b, alpha);
			bannerImage.color = color;
		}
	}
}
