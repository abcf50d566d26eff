/*
 * Routes press events to one processor per transform under the press's down hit. Processors are
 * created from the factory only when a press starts. Process dispatches each event. Update ticks
 * every processor and then removes those reporting ReadyForCleanUp. Keys are matched by reference
 * identity.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace solnerex.core.input.transforms
{
	public sealed class PressProcessors
	{
		readonly Func<Transform,IPressProcessor> factory;
		/// <summary>
		/// The reference comparer keeps distinct objects as separate keys even if their Equals is
		/// overridden.
		/// </summary>
		readonly Dictionary<object, IPressProcessor> map = new Dictionary<object, IPressProcessor>(new ObjectReferenceComparer());
		readonly List<object> cleanupList = new List<object>();
		readonly List<KeyValuePair<object, IPressProcessor>> mapList = new List<KeyValuePair<object, IPressProcessor>>();
		public PressProcessors(Func<Transform,IPressProcessor> factory)
		{
			this.factory = factory;
		}

		public void Process(PressEvent evt)
		{
			bool started = evt is PressStartedEvent;
			// Presses whose down sample hit nothing are ignored.
			if(evt.Press.Down.Hit != null)
			{
				IList<Transform> list = evt.Press.Down.Hit.Value.Transforms;
				for(int i = 0; i < list.Count; i++)
				{
					Transform item = list[i];
					IPressProcessor button;
					// TryGetValue leaves button null on a miss, so a non-start event for a
					// transform with no processor is skipped.
					if(!map.TryGetValue(item,out button))
					{
						if(started)
						{
							button = factory(item);
							map[item] = button;
						}
					}
					
					if(button != null)
					{
						button.Process(evt);
					}
				}
			}
		}

		public void Update(float time)
		{
			// The entries are copied first so that map can change while processors tick, because
			// changing a Dictionary during foreach makes the loop throw.
			this.mapList.Clear();
			foreach(var pressBehavior in map)
			{
				this.mapList.Add(pressBehavior);
			}
			foreach(var pressBehavior in this.mapList)
			{
				pressBehavior.Value.Update(time);
			}
			cleanUp();
		}

		void cleanUp()
		{
			// Keys are collected before removal because removing from map while enumerating it
			// throws.
			this.cleanupList.Clear();
			foreach(var pair in map)
			{
				if(pair.Value.ReadyForCleanUp)
				{
					this.cleanupList.Add(pair.Key);
				}
			}

			for(int i = 0; i < this.cleanupList.Count; i++)
			{
				map.Remove(this.cleanupList[i]);
			}
		}

		class ObjectReferenceComparer : IEqualityComparer<object>
		{
			bool IEqualityComparer<object>.Equals (object x, object y)
			{
				return object.ReferenceEquals(x,y);
			}

			int IEqualityComparer<object>.GetHashCode (object obj)
			{
				if(obj == null)
				{
					return 0;
				}
				return obj.GetHashCode();
			}

		}
	}
}
