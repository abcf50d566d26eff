using System.Collections.Generic;
using System.Linq;
using solnerex.core.events;
using UnityEngine;

namespace solnerex.core.input.multitouch
{
	/// <summary>
	/// Touches of a given number of fingers. Dispatches GestureStartedEvent on itself when that
	/// many touches are down, and GestureEndedEvent when fewer are again. Its touches are the
	/// first presses down, and stay readable after it ends.
	/// </summary>
	public sealed class Gesture
	{
		readonly ReadOnlyDictionary<TouchPress, Vector2> previousPositions;
		List<TouchPress> presses = new List<TouchPress>();

		internal Gesture(int fingers, ReadOnlyDictionary<TouchPress, Vector2> previousPositions)
		{
			this.Fingers = fingers;
			this.previousPositions = previousPositions;
		}

		public int Fingers { get; private set; }

		public bool Active { get; private set; }

		public TouchPress GetPress(int index)
		{
			return this.presses[index];
		}

		public IList<TouchPress> GetTouches()
		{
			return this.presses.AsReadOnly();
		}

		/// <summary>
		/// Each open touch's position in the frame before; a live view, renewed every frame.
		/// </summary>
		public ReadOnlyDictionary<TouchPress, Vector2> GetPreviousPositionLookup()
		{
			return this.previousPositions;
		}

		internal void Update(List<TouchPress> open)
		{
			if(open.Count >= this.Fingers)
			{
				if(!this.Active)
				{
					this.presses = open.Take(this.Fingers).ToList();
					this.Active = true;
					this.DispatchEvent(new GestureStartedEvent());
				}
			}
			else if(this.Active)
			{
				this.Active = false;
				this.DispatchEvent(new GestureEndedEvent(this));
			}
		}
	}
}
