/*
 * Builds outgoing selection messages as nested dictionaries that hold a name and a value. Game and
 * entity IDs are turned into strings so the result is plain data for serialization.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.match;

namespace cardinal.match.messages
{
	public static class Outgoing
	{
		public static object MultipleSimultaneousSelections(GameID gameID,IEnumerable<EntityID> selection,int counter)
		{
			return new Dictionary<string,object>
			{
				{ "name","MultipleSimultaneousSelections" },
				{ "value",new Dictionary<string,object>
					{
						{ "gameID",gameID.ToString() },
						{ "selection",selection.Select(id => id.ToString()).ToArray() },
						{ "counter",counter }
					} }
			};
		}

		public static object SelectionWithTargets(GameID gameID,EntityID entityID,IEnumerable<TargetResponse> targetResponses,int counter)
		{
			Dictionary<string,object> jsonResponses;
			// A null entityID sends a null selection.
			if(entityID == null)
				jsonResponses = null;
			else
			{
				jsonResponses = new Dictionary<string,object> { { "entityID",entityID.ToString() } };
				// Null or empty targetResponses become an empty array. Otherwise the list holds
				// each response's ToJSON result in order.
				if(targetResponses == null || !targetResponses.Any())
					jsonResponses["targetResponses"] = new TargetResponse[0]; else
				{
					var list = new List<object>();
					jsonResponses["targetResponses"] = list;
					foreach(var response in targetResponses)
						list.Add(response.ToJSON());
				}
			}
			return new Dictionary<string,object>
			{
				{ "name","SelectionWithTargets" },
				{ "value",new Dictionary<string,object>
					{
						{ "gameID",gameID.ToString() },
						{ "selection",jsonResponses },
						{ "counter",counter }
					} }
			};
		}
	}
}
