/*
 * Reads a dedication's type and point score from match attributes, filling in defaults when they
 * are unset. Version adds up the base version and both attribute versions, so a change to either
 * attribute raises it.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using zen.enums;
using zen.attributes;


namespace zen.data
{
	public class DedicationData : VersionedDataComponent
	{
		ReadOnlyAttribute<DedicationTypes?> dedicationType;
		ReadOnlyAttribute<int?> score;

		public DedicationData(ReadOnlyAttributes attributes)
		{
			dedicationType = attributes.GetAttribute<DedicationTypes?>(ZenAttributes.DedicationType);
			score = attributes.GetAttribute<int?>(ZenAttributes.Points);
		}
		
		public DedicationTypes Type 
		{ 
			// An unset type reads as Four_Of_A_Kind rather than null.
			get{return (dedicationType.Value != null ? (DedicationTypes) dedicationType.Value : DedicationTypes.Four_Of_A_Kind);}
		}

		public int Score 
		{ 
			// An unset score reads as 0.
			get{return (score.Value != null ? (int) score.Value : 0);}
		}

		public override string ToString()
		{
			return "Dedication Type=" + Type 
				+ " Score="  + Score;
		}

		public override ulong Version { get { return base.Version + dedicationType.Version + score.Version; } }		
		
	}
	
}
