/*
 * Runs one selection command at a time, chosen from the current selection choice. Start takes the
 * subclass's factory table and runs an initial null command. After that, each Update acts on a
 * changed choice only once the running command is idle. It uses the factory registered for the
 * node's kind, or a null command when no factory matches.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using solnerex.core.commands;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;

namespace solnerex.core.selection
{
	[Obsolete("Use FlavoredSelectionNodeCommandFactory instead")]
	public abstract class SelectionNodeCommandFactory : MonoBehaviour
	{
		ISelectionNode currentNode;
		Dictionary<string,Func<bool,SelectionCommand>> factories;
		Selection selection;
		
		[SerializeField]
		bool logging = true;
		
		protected abstract Dictionary<string,Func<bool,SelectionCommand>> Factories { get; }
		
		protected SelectionNodeCommandFactory()
		{
			CurrentCommand = null;
		}
		
		protected ISelectionNode Node { get { return selection.CurrentChoice; } }
		protected SelectionCommand CurrentCommand { get; private set; }
		
		void Start()
		{
			factories = Factories;
			selection = Finder.FindOrThrow<Selection>();
			CurrentCommand = new NullSelectionCommand(null, false);
			CurrentCommand.Execute();
		}
		
		void Update()
		{
			var newNode = selection.CurrentChoice;
			if(newNode != currentNode && CurrentCommand.InIdle)
			{
				var previous = CurrentCommand;
				if(newNode == null || !factories.ContainsKey(newNode.Kind))
				{
					CurrentCommand = new NullSelectionCommand(CurrentCommand, false);
				}
				else if(factories.ContainsKey(newNode.Kind))
				{
					// The flag is true when the new node's parent is not the last handled node.
					CurrentCommand = factories[newNode.Kind]( newNode.Parent != currentNode );
				}
				if(logging)
				{
					Debug.Log(string.Format("SelectionNodeCommandFactory: switching from {0} to {1}",previous.GetType().Name,CurrentCommand.GetType().Name));
				}
				CurrentCommand.Execute();
				currentNode = newNode;
			}
		}
	}
}
