using solnerex.core.util.instantiation;

/// <summary>
/// The global name the cards screens and the deck editor use for the child prefab instantiator:
/// each call makes a new child from the prefab.
/// </summary>
public class Instantiator : ChildPrefabInstantiator
{
}
