/*
 * Four analytics messages. Each builds its URL from the manager's URL plus an endpoint name, and
 * its body from URL-escaped key=value pairs with a millisecond Unix timestamp. When an optional
 * data dictionary is given, it is serialized to JSON, Base64-encoded through the base class,
 * URL-escaped and appended as a final data parameter. The start and end messages describe the
 * device and client, and the end message also reports whole seconds since startup. The
 * offline-game messages report player counts, and the results message adds four name and score
 * slots.
 */
using solnerex.core.device;
using solnerex.core.util;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using zen.src.match.selection.messages;

namespace zen.analytics.messages
{
	internal class AnalyticsApplicationEnd : IAnalyticsMessage
	{
		Dictionary<string, object> data;

		public AnalyticsApplicationEnd()
		{
		}

		/// <summary>
		/// Takes extra key/value data for the data parameter; the parameterless constructor sends
		/// none.
		/// </summary>
		public AnalyticsApplicationEnd( Dictionary<string, object> d )
		{
			this.data = d;
		}

		override public string url( AnalyticsManager mgr )
		{
			// The endpoint name is appended directly, so URL must already end with its own
			// separator. A URL ending in "/" gives ".../end".
			return mgr.URL + "end";
		}

		override public string body( AnalyticsManager mgr )
		{
			StringBuilder body = new StringBuilder();
			body.Append( "device_id=" );
			body.Append( WWW.EscapeURL( DeviceUniqueIdentifier.ID ) );
			body.Append( "&os=" );
			body.Append( WWW.EscapeURL( SystemInfo.operatingSystem ) );
			body.Append( "&memory_size=" );
			body.Append( SystemInfo.systemMemorySize.ToString() );
			body.Append( "&device_type=" );
			body.Append( WWW.EscapeURL( SystemInfo.deviceType.ToString() ) );
			body.Append( "&device_model=" );
			body.Append( WWW.EscapeURL( SystemInfo.deviceModel ) );
			body.Append( "&language=" );
			body.Append( TextLocalization.SystemLocale.ToString() );
			body.Append( "&client_version=" );
			body.Append( WWW.EscapeURL( "1.14.1.658" ) );
			body.Append( "&session_length=" );
			// Convert.ToInt32 rounds the float seconds to the nearest whole number, so 12.6
			// becomes 13.
			body.Append( Convert.ToInt32( Time.realtimeSinceStartup ).ToString() );
			body.Append( "&timestamp=" );
			body.Append( UnixTimeUtil.ToUnixTimeMilliseconds( System.DateTime.Now ).ToString() );

			if( this.data != null )
			{
				// The order is required: JSON first, then Base64 of its UTF-8 bytes, then URL
				// escaping. Base64 output can contain +, / and =, which would otherwise alter the
				// query string.
				string encodedData = WWW.EscapeURL( EncodeTo64( JSON.ToJSON( this.data, false ) ) );

				body.Append( "&data=" );
				body.Append( encodedData );
			}

			return body.ToString();
		}
	}

	internal class AnalyticsApplicationStart : IAnalyticsMessage
	{
		Dictionary<string, object> data;

		public AnalyticsApplicationStart()
		{
		}

		public AnalyticsApplicationStart( Dictionary<string, object> d )
		{
			this.data = d;
		}

		override public string url( AnalyticsManager mgr )
		{
			return mgr.URL + "start";
		}

		override public string body( AnalyticsManager mgr )
		{
			StringBuilder body = new StringBuilder();
			body.Append( "device_id=" ); 
			body.Append( WWW.EscapeURL(DeviceUniqueIdentifier.ID) );
			body.Append( "&os=" ); 
			body.Append( WWW.EscapeURL(SystemInfo.operatingSystem) );
			body.Append( "&memory_size=" );
			// Appends the int directly; the text matches the ToString call used in the end
			// message.
			body.Append( SystemInfo.systemMemorySize );
			body.Append( "&device_type=" );
			body.Append( WWW.EscapeURL(SystemInfo.deviceType.ToString()) );
			body.Append( "&device_model=" );
			body.Append( WWW.EscapeURL(SystemInfo.deviceModel) );
			body.Append( "&language=" );
			body.Append( TextLocalization.SystemLocale.ToString() );
			body.Append( "&client_version=" );
			// Appends the version without escaping, unlike the end message.
			body.Append( "1.14.1.658" );
			body.Append( "&timestamp=" );
			body.Append( UnixTimeUtil.ToUnixTimeMilliseconds( System.DateTime.Now ).ToString() );

			if( this.data != null )
			{
				string encodedData = WWW.EscapeURL( EncodeTo64( JSON.ToJSON(this.data, false) ) );

				body.Append( "&data=" );
				body.Append( encodedData );
			}

			Debug.Log("AnalyticsApplicationStart.body: " + body.ToString());

			return body.ToString();
		}
	}

	internal class AnalyticsOfflineGameResults : IAnalyticsMessage
	{
		Dictionary<string, object> data;

		int numPlayers;
		int winningPlayer;
		GameNameScorePair[] nameScoreList;

		/// <summary>
		/// Chains to the full constructor with no extra data.
		/// </summary>
		public AnalyticsOfflineGameResults( int num_players, int winning_player, GameNameScorePair[] name_score_list ) : this(num_players, winning_player, name_score_list, null)
		{}

		public AnalyticsOfflineGameResults( int num_players, int winning_player, GameNameScorePair[] name_score_list, Dictionary<string, object> d )
		{
			this.data = d;

			this.numPlayers			= num_players;
			this.winningPlayer		= winning_player;
			this.nameScoreList		= name_score_list;
		}
	
		override public string url( AnalyticsManager mgr )
		{
			// Same URL scheme as the other messages, with the endpoint offlineGameResults.
			return mgr.URL + "offlineGameResults";
		}

		override public string body( AnalyticsManager mgr )
		{
			StringBuilder body = new StringBuilder();
			body.Append( "device_id=" );
			body.Append( WWW.EscapeURL( DeviceUniqueIdentifier.ID ) );
			body.Append( "&num_players=" );
			body.Append( numPlayers.ToString() );
			body.Append( "&winning_player=" );
			body.Append( winningPlayer.ToString() );

			// Always writes four slots, p1 to p4. A slot with no player gets name NoPlayer and
			// score -1, so with two players p3 and p4 are placeholders. Entries after the fourth
			// are not sent.
			for(int p = 0; p < 4; ++p)
			{
				// Prefix for slot p+1: "&p1_" when p is 0, giving the keys p1_name and p1_score.
				string colorOut = String.Format("&p{0}_", p+1);

				if ( p < nameScoreList.Length )
				{
					// Names are URL-escaped, while the int score is appended as plain digits.
					string name		= nameScoreList[p].Name;
					string score	= nameScoreList[p].Score.ToString();

					body.Append( colorOut + "name=" );
					body.Append( WWW.EscapeURL(name) );
					body.Append( colorOut + "score=" );
					body.Append( score );
				}
				else
				{
					body.Append( colorOut + "name=" );
					body.Append( "NoPlayer" );
					body.Append( colorOut + "score=" );
					body.Append( "-1" );
				}
			}

			body.Append( "&timestamp=" );
			body.Append( UnixTimeUtil.ToUnixTimeMilliseconds( System.DateTime.Now ).ToString() );

			if( this.data != null )
			{
				string encodedData = WWW.EscapeURL( EncodeTo64( JSON.ToJSON( this.data, false ) ) );

				body.Append( "&data=" );
				body.Append( encodedData );
			}

			return body.ToString();
		}
	}

	internal class AnalyticsOfflineGameStarted : IAnalyticsMessage
	{
		Dictionary<string, object> data;

		int numPlayers;

		/// <summary>
		/// Without a data dictionary, the body leaves out the data parameter.
		/// </summary>
		public AnalyticsOfflineGameStarted( int num_players )
		{
			this.numPlayers		= num_players;
		}

		public AnalyticsOfflineGameStarted( int num_players, Dictionary<string, object> d )
		{
			this.data = d;

			this.numPlayers = num_players;
		}

		override public string url( AnalyticsManager mgr )
		{
			// Same URL scheme, with the endpoint offlineGameStarted.
			return mgr.URL + "offlineGameStarted";
		}

		override public string body( AnalyticsManager mgr )
		{
			StringBuilder body = new StringBuilder();
			body.Append( "device_id=" );
			body.Append( WWW.EscapeURL( DeviceUniqueIdentifier.ID ) );
			body.Append( "&num_players=" );
			// The only game detail sent here is the player count; results go through
			// AnalyticsOfflineGameResults.
			body.Append( numPlayers.ToString() );
			body.Append( "&timestamp=" );
			body.Append( UnixTimeUtil.ToUnixTimeMilliseconds( System.DateTime.Now ).ToString() );

			if( this.data != null )
			{
				string encodedData = WWW.EscapeURL( EncodeTo64( JSON.ToJSON( this.data, false ) ) );

				body.Append( "&data=" );
				body.Append( encodedData );
			}

			return body.ToString();
		}
	}
}
