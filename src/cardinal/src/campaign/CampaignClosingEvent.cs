/*
 * Declares an event type with no members of its own, so listeners can tell it apart only by its
 * type.
 */
using cardinal.src.account.messages.incoming;
using cardinal.src.analytics;
using cardinal.src.assetBundles.commands;
using cardinal.src.foyer.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.messages;
using solnerex.core.client;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.wargServer;
using solnerex.u5bundles.bundles;
using Debug = UnityEngine.Debug;

namespace cardinal.src.campaign
{
	class CampaignClosingEvent : SOLNEREXEvent
	{
	}
}
