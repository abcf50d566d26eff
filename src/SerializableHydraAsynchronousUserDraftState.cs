/// <summary>
/// Declares an empty class with only a public parameterless constructor and no state.
/// </summary>
public class SerializableHydraAsynchronousUserDraftState{public SerializableHydraAsynchronousUserDraftState(){}}
