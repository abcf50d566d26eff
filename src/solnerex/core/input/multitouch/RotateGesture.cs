/*
 * Measures a twist from the two-finger gesture. Delta is the angle between the two presses at
 * their previous positions minus the angle at their current positions, or 0 while the gesture is
 * inactive.
 */
using UnityEngine;

namespace solnerex.core.input.multitouch
{
	public sealed class RotateGesture : MonoBehaviour
	{
		public Gesture TwoFingerGesture{get;private set;}

		void Awake()
		{
			this.TwoFingerGesture = MultitouchInputManager.Find().GetGesture(2);
			PreviousPosition = TwoFingerGesture.GetPreviousPositionLookup();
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

					// Units and sign come from GestureUtil.GetAngle. The order of first and second
					// is kept the same in both calls so the two angles are comparable.
					float previousA = GestureUtil.GetAngle(this.PreviousPosition[first], this.PreviousPosition[second]);
					float currentA = GestureUtil.GetAngle(first.Current.Position, second.Current.Position);
					
					return previousA - currentA;
				}
				
				return 0;
			}
		}


	}
}
