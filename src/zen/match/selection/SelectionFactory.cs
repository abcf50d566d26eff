/*
 * Singleton, built in the static constructor, that turns selection messages into commands: a
 * SelectionMessage becomes a SelectionOffer and a SelectionFinished becomes a SelectionEndOffer.
 */
using cardinal.src.match.selection;
using core.data.JSON;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.delorean;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using solnerex.core.util;
using JsonFx.Json;
using solnerex.core.localization;
using UnityEngine;
using zen.src.match.selection;
using zen.src.match.selection.messages;
using zen.match.pile;

namespace zen.match.selection
{
	public class SelectionFactory : ISelectionCommandParser
	{
		static public SelectionFactory Instance;
		
		static SelectionFactory()
		{
			Instance = new SelectionFactory();
		}
		
		private SelectionFactory()
		{}
		
		/// <summary>
		/// Explicit interface implementations, reachable only through an ISelectionCommandParser
		/// reference; the overload is picked by the argument's static type.
		/// </summary>
		Command ISelectionCommandParser.GetCommand (SelectionMessage message)
		{
			return new SelectionOffer(message);
		}
		
		Command ISelectionCommandParser.GetCommand (SelectionFinished message)
		{
			return new SelectionEndOffer(message);
		}
	}
}
