/*
 * Data component that carries one spectator's username for a row in the observer list.
 */
using UnityEngine;
using solnerex.core.data.composition;

namespace cardinal.src.social.ui
{
	class SpectatorDataComponent : DataComponent 
	{
        public readonly string Username;

		public SpectatorDataComponent (string username) 
		{
            Username = username;
		}
	}
}
