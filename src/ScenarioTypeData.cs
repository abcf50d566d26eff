/*
 * Reads the scenario type attribute. IsMovieScene is true for movie and loot nodes and false when
 * the value is null.
 */
using solnerex.core.attributes;
using hydra.enums;
using hydra.attributes;

public class ScenarioTypeData : AttributeComponent<ScenarioTypes?>
{
	public ScenarioTypeData(ReadOnlyAttributes attributes) :
		base(attributes.GetAttribute<ScenarioTypes?>(HydraAttributes.HydraScenarioType))
	{	
	}

	public bool IsMovieScene()
	{
		return Value != null ? Value == ScenarioTypes.MovieNode || Value == ScenarioTypes.LootNode : false;
	}
}
