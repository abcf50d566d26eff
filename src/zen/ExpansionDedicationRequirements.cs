using System.Collections.Generic;
using solnerex.core.match;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// One dedication the player may make, with its allowed colours and one entry per colour to
	/// pick.
	/// </summary>
	public class ExpansionDedicationRequirements
	{
		[JsonName("dedication")]
		public EntityID Dedication;
		[JsonName("validColors")]
		public List<EntityID> ValidColors;
		[JsonName("numColorsToPick")]
		public int[] NumColorsToPick;

		public ExpansionDedicationRequirements()
		{
		}

		/// <summary>
		/// The base form names only how many colours are picked, so the entries hold no lantern
		/// counts.
		/// </summary>
		public ExpansionDedicationRequirements(DedicationRequirements requirements)
		{
			Dedication = requirements.Dedication;
			ValidColors = requirements.ValidColors;
			NumColorsToPick = new int[requirements.NumColorsToPick];
		}
	}
}
