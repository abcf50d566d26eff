using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace solnerex.core.input.multitouch
{
	/// <summary>
	/// Samples the screen touches once a frame. The gesture of n fingers is active while at least
	/// n touches are down; a gesture with more fingers starts before one with fewer ends, so a
	/// listener of the bigger one hears of it first.
	/// </summary>
	public sealed class MultitouchInputManager : MonoBehaviour
	{
		readonly List<MutableTouchPress> touches = new List<MutableTouchPress>();
		readonly Dictionary<int, Gesture> gestures = new Dictionary<int, Gesture>();
		readonly Dictionary<TouchPress, Vector2> previousPositions = new Dictionary<TouchPress, Vector2>();
		ReadOnlyDictionary<TouchPress, Vector2> previousLookup;

		public static MultitouchInputManager Find()
		{
			return Finder.FindOrThrow<MultitouchInputManager>();
		}

		public bool Initialized { get; private set; }

		void Start()
		{
			this.Initialized = true;
		}

		/// <summary>
		/// The gesture of the given number of fingers; the same one on every call.
		/// </summary>
		public Gesture GetGesture(int fingers)
		{
			Gesture gesture;
			if(!this.gestures.TryGetValue(fingers, out gesture))
			{
				if(this.previousLookup == null)
				{
					this.previousLookup = new ReadOnlyDictionary<TouchPress, Vector2>(this.previousPositions, this.previousPositions.GetEnumerator);
				}
				gesture = new Gesture(fingers, this.previousLookup);
				this.gestures.Add(fingers, gesture);
				gesture.Update(this.touches.Select(t => t.AsReadOnly).ToList());
			}
			return gesture;
		}

		void Update()
		{
			this.touches.RemoveAll(t => t.Up.HasValue);
			this.previousPositions.Clear();
			foreach(var press in this.touches)
			{
				this.previousPositions[press.AsReadOnly] = press.Current.Position;
			}

			var down = Input.touches.ToDictionary(t => t.fingerId);
			foreach(var press in this.touches)
			{
				Touch touch;
				InputSample sample = down.TryGetValue(press.FingerID, out touch) ? new InputSample(touch.position, Time.unscaledTime, null) : press.Current;
				if(down.ContainsKey(press.FingerID))
				{
					press.Current = sample;
				}
				else
				{
					press.Up = new InputSample(sample.Position, Time.unscaledTime, null);
				}
			}
			foreach(Touch touch in down.Values.Where(t => !this.touches.Any(p => p.FingerID == t.fingerId && !p.Up.HasValue)))
			{
				var press = new MutableTouchPress(noUpdate, new InputSample(touch.position, Time.unscaledTime, null), touch.fingerId);
				this.touches.Add(press);
				this.previousPositions[press.AsReadOnly] = touch.position;
			}

			List<TouchPress> open = this.touches.Where(t => !t.Up.HasValue).Select(t => t.AsReadOnly).ToList();
			foreach(Gesture gesture in this.gestures.Values.OrderByDescending(g => g.Fingers).ToArray())
			{
				gesture.Update(open);
			}
		}

		static void noUpdate()
		{
		}
	}
}
