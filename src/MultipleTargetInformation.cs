/// <summary>
/// The targets offered for one source of a MultipleSelectionWithTargetsRequired offer.
/// </summary>
public class MultipleTargetInformation : EntityListTargetInformation
{
}
