/*
 * Carries a Steam encrypted app ticket and the 64-bit Steam ID; the JsonName attributes fix the
 * wire keys as encryptedAppTicket and steamId when the outgoing Steam messages serialize it.
 */
using System;
using JsonFx.Json;
using solnerex.core.data.composition;
using solnerex.core.data.JSON;

namespace cardinal.steam
{
	//============================================================================
	[Serializable]
	public struct SteamCredentials
	{
		//============================================================================
		[JsonName("encryptedAppTicket")]
		public string EncryptedAppTicket;

		//============================================================================
		[JsonName("steamId")]
		public UInt64 SteamId;

		//============================================================================
		public SteamCredentials(string encryptedAppTicket, UInt64 steamId)
		{
			this.EncryptedAppTicket = encryptedAppTicket;
			this.SteamId = steamId;
		}

	}
}
