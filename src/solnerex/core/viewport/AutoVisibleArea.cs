/*
 * Copies Bounds from the required MonoBounds component into Area every frame, after fetching that
 * component once in Awake.
 */
using System; using System.Collections.Generic;
using UnityEngine;
using solnerex.core.layout;
using solnerex.core.util;
using solnerex.core.layout.itemlist;

namespace solnerex.core.viewport
{
	[RequireComponent(typeof(MonoBounds))]
	public class AutoVisibleArea:VisibleArea
	{
		private MonoBounds bounds;

		public AutoVisibleArea()
		{
		}
		private void Awake()
		{
			bounds = GetComponent<MonoBounds>();
		}
		private void Update()
		{
			Area = bounds.Bounds;
		}
	}
}
