/*
 * Builds a ScenarioComponent from a serialized scenario. It then composes that component with name
 * data and card image data, both read from the component's own attributes.
 */
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.progression;
using cardinal.cards.data;
using zen.attributes;

public class HydraScenarios : IScenarioFactory {
	/// <summary>
	/// The explicit interface member forwards to the static Create, so callers can use either one.
	/// </summary>
	ScenarioComponent IScenarioFactory.Create(SerializableScenario scenario) { return HydraScenarios.Create(scenario); }
	public static ScenarioComponent Create(SerializableScenario scenario) {
		var retval = new ScenarioComponent(
			scenario.ScenarioID,
			scenario.Children,
			scenario.Attributes,
			scenario.EntryRequirements,
			scenario.CompletionRequirements
		);
		// The component is read as ReadOnlyAttributes to pull its Name attribute for NameData and
		// to feed CardImageData.
		ReadOnlyAttributes read = retval;
		DataComposition composition = new DataComposition(
			retval,
			new NameData(read.GetAttribute<LocalizableText>(ZenAttributes.Name)),
			new CardImageData(read)
		);
		return composition.GetOne<ScenarioComponent>();
	}
}
