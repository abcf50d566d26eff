/*
 * Base press event bound to a Transform. ReferenceEquals rejects only a true null, so a destroyed
 * Unity object still passes the check.
 */
using UnityEngine;
using System;

namespace solnerex.core.input.transforms
{
	public abstract class TransformPressEvent : PressEvent
	{
		public Transform Transform{get;private set;}
		
		public TransformPressEvent(Press press, Transform transform) : base(press)
		{
			if(object.ReferenceEquals(transform,null))
			{
				throw new ArgumentNullException("Transform can't be null.");
			}
			
			this.Transform = transform;
		}
	}
}
