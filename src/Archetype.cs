/// <summary>
/// Card archetype with its attributes. Guid returns ArchetypeID through its explicit conversion to
/// Guid.
/// </summary>
public class Archetype : IRenderableCard
	{
		[JsonFx.Json.JsonName("attributes")]
		public solnerex.core.attributes.ReadOnlyAttributes Attributes { get; set; }
		[JsonFx.Json.JsonName("archetypeID")]
		public solnerex.core.archetypes.ArchetypeID ArchetypeID { get; set; }

		public Archetype(solnerex.core.archetypes.ArchetypeID archetypeID, solnerex.core.attributes.ReadOnlyAttributes attributes)
		{
			this.Attributes = attributes;
			this.ArchetypeID = archetypeID;
		}
		
		public System.Guid Guid {
			get { return (System.Guid)this.ArchetypeID; }
		}
}
