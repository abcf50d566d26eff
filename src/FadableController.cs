/*
 * Eases the fadable's alpha toward MasterAlpha × TargetAlpha by one full unit per fadeDuration
 * seconds. With 0.3, going from 0 to 1 takes 0.3 s. The alpha snaps straight to the target when
 * the duration is zero or less.
 */
using UnityEngine;

public abstract class FadableController : MonoBehaviour
{
	public float TargetAlpha {get;set;}
	[HideInInspector]
	public float MasterAlpha = 1f;
	protected IDeckEditorFadable fadable;
	[SerializeField]
	protected float fadeDuration = 0.3f; 

	public bool Fading {
		get {
			return fadable != null && fadable.Alpha != target;
		}
	}
	
	private float target {
		get {
			return MasterAlpha * TargetAlpha;
		}
	}
	
	protected virtual void Update() {
		if(Fading) {
			if(fadeDuration > 0) {
				fadable.Alpha = Mathf.MoveTowards(fadable.Alpha, target, Time.deltaTime / fadeDuration);
			} else {
				fadable.Alpha = target;
			}
		}
	}


}
