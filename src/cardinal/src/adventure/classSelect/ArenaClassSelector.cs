using System;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	/// <summary>
	/// Runs the pick of one arena class tile through SelectArenaClass, one pick at a time, and
	/// turns the tiles' colliders on and off.
	/// </summary>
	public class ArenaClassSelector : MonoBehaviour
	{
		[SerializeField]
		private Dialog confirmationDialog;

		[SerializeField]
		private Collider[] classPickColliders;

		private SelectArenaClass selecting;

		/// <summary>
		/// Called once a pick is accepted by the server, before the scene changes.
		/// </summary>
		public Action CallbackAction { get; set; }

		/// <summary>
		/// Starts the pick of the tile whose data is given; false while another pick is running.
		/// </summary>
		public bool SelectClass(DataComposition classPick)
		{
			if (selecting != null && !selecting.Completed)
				return false;

			selecting = new SelectArenaClass(classPick.GetOne<DialogReturnData>(), classPick, confirmationDialog, classPickColliders, CallbackAction);
			Finder.FindOrThrow<CommandExecutor>().Execute(selecting);
			return true;
		}

		public void SetClassColliderStatuses(bool enabled)
		{
			foreach (var c in classPickColliders)
				c.enabled = enabled;
		}
	}
}
