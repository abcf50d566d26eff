/*
 * Fades the CanvasGroup alpha from 0 up to 1 over duration seconds in a coroutine started by Fade.
 * Example: with the default 0.5, alpha is about 0.5 after a quarter second. Once fading is set,
 * later calls only log a warning.
 */
using System.Collections;
using UnityEngine;

namespace cardinal.src.landing
{
	[RequireComponent(typeof(CanvasGroup))]
	public class LoadFadeUGUI : MonoBehaviour
	{
		private bool fading = false;
		private CanvasGroup group;
		[SerializeField]
		private float duration = 0.5f;
		
		private void Awake()
		{
			group = GetComponent<CanvasGroup>();
		}
		
		public void Fade()
		{
			StartCoroutine(fade());
		}
		
		private IEnumerator fade()
		{	
			if (fading)
			{
				Debug.LogWarning("Already fading.");
				yield break;
			}
			
			fading = true;
			float startTime = Time.time;
			
			while (group.alpha < 1.0f)
			{
				float percent = (Time.time - startTime) / duration;
				group.alpha = Mathf.Clamp01((Mathf.Lerp(0.0f, 1.0f, percent)));
				
				yield return null;
			}
		}
	}
}
