using cardinal.app.data;
using cardinal.login.data;
using cardinal.src.account.messages.incoming;
using cardinal.src.account_previews;
using cardinal.src.analytics;
using cardinal.src.application.dev;
using cardinal.src.assetBundles.commands;
using cardinal.src.collection.commands;
using cardinal.src.deck.commands;
using cardinal.src.deck.data;
using cardinal.src.foyer.commands;
using cardinal.src.foyer.timeline;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.data;
using solnerex.core.account.messages;
using solnerex.core.analytics.commands;
using solnerex.core.client;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.wargServer;
using solnerex.u5bundles.bundles;
using jsonFx;
using src.battle.data;
using Debug = UnityEngine.Debug;

namespace cardinal.src.campaign
{
	/// <summary>
	/// Event type with no payload; its type alone carries the meaning.
	/// </summary>
	class CampaignClosingEvent : SOLNEREXEvent
	{
	}
}
