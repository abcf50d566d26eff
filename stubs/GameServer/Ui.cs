// The game server stand-in's answers for the shell's server data: the feature switchboard and the
// localization releases. The stand-in switches no feature off and holds no strings, so the
// switchboard names no feature (every feature counts as open) and the releases reply carries no
// release for the locale the client asked for (its stored strings stand).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Ui
	{
		/// <summary>
		/// Adds the reply to a request for the feature statuses or the localization releases;
		/// false for any other message.
		/// </summary>
		public static bool Answer(string name, JsonObject fields, List<JsonObject> replies)
		{
			switch (name)
			{
				case "GetFeatureStatuses_v2":
					replies.Add(Answers.Envelope("AllFeatureStatuses_v2", new JsonObject { ["open"] = new JsonArray(), ["closed"] = new JsonArray() }));
					return true;
				case "GetAllLocalizationReleases":
					replies.Add(Answers.Envelope("AllLocalizationReleases", new JsonObject { ["locale"] = Answers.Text(fields["locale"]), ["releases"] = new JsonObject(), ["version"] = "stand-in" }));
					return true;
			}
			return false;
		}
	}
}
