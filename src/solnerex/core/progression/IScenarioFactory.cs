namespace solnerex.core.progression
{
    /// <summary>
    /// Makes the game's scenario component from the scenario data the server sent.
    /// </summary>
    public interface IScenarioFactory
    {
        ScenarioComponent Create(SerializableScenario scenario);
    }
}
