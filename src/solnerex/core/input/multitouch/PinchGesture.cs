/*
 * Measures a pinch from the multitouch manager's two-finger gesture. Delta compares the squared
 * spacing of the two presses at their previous positions with their current spacing.
 */
using UnityEngine;

namespace solnerex.core.input.multitouch
{
	public sealed class PinchGesture : MonoBehaviour
	{
		public Gesture TwoFingerGesture{get;private set;}

		/// <summary>
		/// The gesture is looked up here, so reading Delta before Awake runs fails.
		/// </summary>
		void Awake()
		{
			this.TwoFingerGesture = MultitouchInputManager.Find().GetGesture(2);
			this.PreviousPosition = TwoFingerGesture.GetPreviousPositionLookup();
		}

		ReadOnlyDictionary<TouchPress,Vector2> PreviousPosition;
		public float Delta
		{
			get
			{
				if(this.TwoFingerGesture.Active)
				{
					TouchPress first = this.TwoFingerGesture.GetPress(0);
					TouchPress second = this.TwoFingerGesture.GetPress(1);
					float screenSize = 
						Screen.width * Screen.width +
						Screen.height * Screen.height;
					
					// Delta is positive when the fingers close and is divided by the squared
					// screen diagonal. For example, on a 100x100 screen the divisor is 20000, and
					// spacing that shrinks from 100 to 0 gives 10000/20000 = 0.5.
					Vector2 previousR = this.PreviousPosition[first] - this.PreviousPosition[second];
					Vector2 currentR = first.Current.Position - second.Current.Position;
					
					return (previousR.sqrMagnitude - currentR.sqrMagnitude) / screenSize;
				}
				
				return 0;
			}
		}


	}
}
