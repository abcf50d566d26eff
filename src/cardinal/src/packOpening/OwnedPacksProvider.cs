/*
 * Holds one OwnedPacks model for other components to find. SetSource may be called only once and
 * only with a non-null value, and Initialized reports whether that has happened.
 */
using System;
using cardinal.data;
using solnerex.core;
using solnerex.core.matchmaking.messages.incoming;
using UnityEngine;

namespace cardinal.src.packOpening
{
	public class OwnedPacksProvider : MonoBehaviour
	{
		private OwnedPacks source;

		public void SetSource(OwnedPacks source) {
			if (this.source != null)
			{
				throw new InvalidOperationException("OwnedPacksProvider source already set!");
			}
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			this.source = source;
		}

		public bool Initialized { get { return source != null; } }

		public OwnedPacks Model { get { return source; } }
	}
}
